/*
 * Declares an attribute holding one PropertyName string, set through a named argument because the
 * constructor takes none.
 */
using System;

namespace SolnoVo.Modules.DataService.Request
{
    /// <summary>
    /// 接口属性名（Api参数属性特性）
    /// </summary>
    public sealed class TopParmNameProperty : Attribute
    {
        public string PropertyName { get; set; }

        public TopParmNameProperty()
        {

        }
    }
}
