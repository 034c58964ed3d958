using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Text;

namespace SolnoVo.Tests.PosService
{
    /// <summary>
    /// Test stand-in for a bank POS terminal (the vendor DLL's entry point): it records each request
    /// record and answers with the reply the test builds from it.
    /// </summary>
    class PosServiceTerminal
    {
        public readonly List<string> Requests = new List<string>();
        public readonly List<string> Externals = new List<string>();
        readonly Func<string, byte[]> _answer;

        PosServiceTerminal(Func<string, byte[]> answer)
        {
            _answer = answer;
        }

        /// <summary>
        /// Puts a terminal into the POS object's delegate fields, where the loaded DLL entry points go.
        /// </summary>
        public static PosServiceTerminal Attach(object pos, Func<string, byte[]> answer)
        {
            var terminal = new PosServiceTerminal(answer);
            foreach (var name in new[] { "_bankall", "_bankallEx" })
            {
                var field = pos.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    field.SetValue(pos, Delegate.CreateDelegate(field.FieldType, terminal, name == "_bankall" ? "Bankall" : "BankallEx"));
            }
            return terminal;
        }

        int Bankall(char[] request, byte[] response)
        {
            Requests.Add(new string(request));
            var reply = _answer(new string(request));
            Array.Copy(reply, response, reply.Length);
            return 0;
        }

        int BankallEx(char[] request, byte[] response, byte[] external)
        {
            Externals.Add(Encoding.ASCII.GetString(external));
            return Bankall(request, response);
        }

        /// <summary>
        /// A reply of the given length, spaces except for the GBK fields given as offset, text pairs.
        /// </summary>
        public static byte[] Reply(int length, params object[] fields)
        {
            var reply = new byte[length];
            for (int i = 0; i < length; i++) reply[i] = (byte)' ';
            for (int i = 0; i < fields.Length; i += 2)
            {
                var bytes = Encoding.GetEncoding("GBK").GetBytes((string)fields[i + 1]);
                Array.Copy(bytes, 0, reply, (int)fields[i], bytes.Length);
            }
            return reply;
        }

        /// <summary>
        /// The parts' container as the program builds it, here over the POS, data and log services.
        /// </summary>
        public static void UseContainer()
        {
            Contract.Global.Container = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(Modules.PosService.PosService).Assembly),
                new AssemblyCatalog(typeof(Modules.DataService.DataService).Assembly),
                new AssemblyCatalog(typeof(Modules.LogService.LogService).Assembly)));
        }
    }
}
