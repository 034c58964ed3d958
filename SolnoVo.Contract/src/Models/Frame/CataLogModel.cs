/*
 * Names a module and its path, with a MEF catalog attached at runtime.
 */
namespace SolnoVo.Contract.Models.Frame
{
    using System.ComponentModel.Composition.Hosting;
    using System.Xml.Serialization;

    /// <summary>
    /// 声明式配置模块
    /// </summary>
    public class CataLogModel
    {
        public string ModuleName { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// XmlSerializer skips Catalog, so it is null after deserialization until it is rebuilt.
        /// </summary>
        [XmlIgnore]
        public AggregateCatalog Catalog { get; set; }
    }
}
