/*
 * Serves the data service's HTTP calls on a loopback port. Each form-encoded request body is
 * parsed into a dictionary and stored in Calls, and the reply registered for that request's method
 * field is sent back. Tests register replies with Data, DataText, Page, Error or Reply, then count
 * calls per method. A background thread serves requests until Dispose closes the listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace SolnoVo.Tests.DataService
{
    /// <summary>
    /// Test gateway on 127.0.0.1: records the form of every call and answers each method with the
    /// reply a test set (an empty ResponseBase envelope when none was set).
    /// </summary>
    public sealed class DataServiceGateway : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Keyed by method name. A later registration for the same method replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, string> _replies = new Dictionary<string, string>();
        /// <summary>
        /// Written by the serving thread, so Count, and any reader, must lock on it.
        /// </summary>
        public readonly List<Dictionary<string, string>> Calls = new List<Dictionary<string, string>>();
        public string Address { get; private set; }

        public DataServiceGateway()
        {
            // Binding to port 0 makes the OS pick a free port. The probe is stopped so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/router/rest/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            // A background thread, so a test run can end without calling Dispose.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Data(string method, string data)
        {
            // The data argument is raw JSON. For example, Data("film.query", "[1]") replies
            // {"film_query_response":{"resultCode":"0000","success":true,"data":[1],"request_id":"r1"}}.
            Reply(method, "{\"resultCode\":\"0000\",\"success\":true,\"data\":" + data + ",\"request_id\":\"r1\"}");
        }

        public void DataText(string method, string data)
        {
            // Here data is text: JsonConvert.ToString quotes and escapes it into a JSON string
            // literal.
            Reply(method, "{\"result_code\":\"0\",\"data\":" + JsonConvert.ToString(data) + "}");
        }

        public void Page(string method, string dataList, string pageInfo)
        {
            Reply(method, "{\"resultCode\":\"0000\",\"success\":true,\"dataList\":" + dataList + ",\"pageInfo\":" + pageInfo + "}");
        }

        public void Error(string method, string code, string subMsg)
        {
            // Not wrapped in a method_response object: the error body is the whole reply.
            _replies[method] = "{\"error_response\":{\"code\":\"" + code + "\",\"msg\":\"m\",\"sub_msg\":\"" + subMsg + "\",\"request_id\":\"r2\"}}";
        }

        public void Reply(string method, string envelope)
        {
            // Dots in the method become underscores, so "a.b" is wrapped as {"a_b_response":
            // envelope}.
            _replies[method] = "{\"" + method.Replace('.', '_') + "_response\":" + envelope + "}";
        }

        public int Count(string method)
        {
            lock (Calls) return Calls.Count(x => x["method"] == method);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and returning here ends the
                // thread.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // Each pair splits on its first '=' only, so values may contain '='. Keys and
                // values are percent-decoded.
                var form = body.Split('&').Select(x => x.Split(new[] { '=' }, 2))
                    .ToDictionary(x => Uri.UnescapeDataString(x[0]), x => Uri.UnescapeDataString(x[1]));
                lock (Calls) Calls.Add(form);
                string reply;
                // Every request's form must carry a method field. Unregistered methods get a bare
                // success envelope.
                if (!_replies.TryGetValue(form["method"], out reply))
                    reply = "{\"x_response\":{\"resultCode\":\"0000\",\"success\":true}}";
                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json;charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
