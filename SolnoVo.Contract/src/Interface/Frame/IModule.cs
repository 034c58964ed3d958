/*
 * Module contract: an initialisation step that returns a string, a decimal priority, and disposal.
 */
using System;

namespace SolnoVo.Contract.Interface.Frame
{
    public interface IModule : IDisposable
    {
        string Initialize();

        decimal Priority { get; }
    }
}
