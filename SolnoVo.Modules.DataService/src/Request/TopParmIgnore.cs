/*
 * Declares an empty marker attribute; without AttributeUsage it may go on any target, once each.
 */
using System;

namespace SolnoVo.Modules.DataService.Request
{
    /// <summary>
    /// 忽略某些字段标识
    /// </summary>
    public sealed class TopParmIgnore : Attribute
    {
        public TopParmIgnore()
        {

        }
    }
}
