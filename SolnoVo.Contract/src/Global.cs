/*
 * Static holders for a MEF composition container and the list of module catalogs. Both stay null
 * until they are assigned.
 */
namespace SolnoVo.Contract
{
    using SolnoVo.Contract.Models.Frame;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;

    public class Global
    {
        public static CompositionContainer Container { get; set; }
        public static List<CataLogModel> Catalogs { get; set; }
    }
}
