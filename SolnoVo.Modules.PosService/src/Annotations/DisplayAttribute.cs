/*
 * Marks a field with the display text of a status code. Description is fixed by the constructor
 * and cannot be changed afterwards.
 */
using System;

namespace SolnoVo.Modules.PosService.Annotations
{
    /// <summary>
    /// 状态码的显示文本
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayAttribute : Attribute
    {
        public DisplayAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Description { get; private set; }
    }
}
