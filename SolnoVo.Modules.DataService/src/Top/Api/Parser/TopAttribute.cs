/*
 * Holds one property's mapping for TopJsonParser: the JSON key or list key, the element or list
 * item type, and the public setter used to assign the value.
 */
namespace SolnoVo.Modules.DataService.Top.Api.Parser
{
    using System;
    using System.Reflection;

    /// <summary>
    /// 属性
    /// </summary>
    public class TopAttribute
    {
        public string ItemName { get; set; } // 集合中的元素名称

        public Type ItemType { get; set; }

        public string ListName { get; set; } // 集合名称
        public Type ListType
        {
            get;
            set;
        }


        public MethodInfo Method { get; set; } // 属性方法
    }
}
