/*
 * A reflection-based JSON RPC server on HttpListener. The constructor maps each public instance
 * method declared directly on each service to /TypeName/MethodName. Start runs a long-running
 * accept loop that hands each request to its own task. Handle wraps whatever Invoke returns or
 * throws into {success, msg, data} JSON.
 */
using Newtonsoft.Json;
using Service.CustomHttpServer.Attributes;
using Service.CustomHttpServer.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Service.CustomHttpServer
{
    /// <summary>
    /// 本机 HTTP 服务：请求 /{类名}/{方法名}，应答 {success, msg, data}
    /// </summary>
    public class CHttpServer
    {
        private readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Lookups ignore case, so /Scale/Get and /scale/get reach the same method.
        /// </summary>
        private readonly Dictionary<string, Tuple<CBaseService, MethodInfo>> _routes = new Dictionary<string, Tuple<CBaseService, MethodInfo>>(StringComparer.OrdinalIgnoreCase);

        public CHttpServer(int port, params CBaseService[] services)
        {
            // The wildcard prefix listens on every host name for this port.
            _listener.Prefixes.Add($"http://*:{port}/");
            foreach (var service in services)
            {
                foreach (var method in service.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Overloads, or services whose types share a name, overwrite earlier entries,
                    // so only the last one registered is reachable.
                    _routes[$"/{service.GetType().Name}/{method.Name}"] = Tuple.Create(service, method);
                }
            }
        }

        public void Start()
        {
            _listener.Start();
            Task.Factory.StartNew(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // Stop makes GetContext throw HttpListenerException, which ends the loop.
                        context = _listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    // Each request runs on its own task, so service methods may run concurrently.
                    Task.Factory.StartNew(() => Handle(context));
                }
            }, TaskCreationOptions.LongRunning);
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Handle(HttpListenerContext context)
        {
            object reply;
            try
            {
                reply = new { success = true, msg = "", data = Invoke(context.Request) };
            }
            catch (Exception ex)
            {
                // Reflection wraps a service method's exception in TargetInvocationException, so
                // the inner message is reported. Failures still return HTTP 200 with success
                // false.
                reply = new { success = false, msg = (ex is TargetInvocationException ? ex.InnerException : ex).Message };
            }
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object Invoke(HttpListenerRequest request)
        {
            // A trailing slash is trimmed, so /Svc/Do/ matches /Svc/Do, and the query string is
            // not part of AbsolutePath.
            if (!_routes.TryGetValue(request.Url.AbsolutePath.TrimEnd('/'), out var route))
            {
                throw new Exception("接口不存在：" + request.Url.AbsolutePath);
            }
            var method = route.Item2;
            // Only POST and GET are accepted, and the method must carry the matching attribute.
            var verb = request.HttpMethod == "POST" ? typeof(CHttpPostAttribute) : request.HttpMethod == "GET" ? typeof(CHttpGetAttribute) : null;
            if (verb == null || !method.IsDefined(verb))
            {
                throw new Exception($"接口不支持 {request.HttpMethod}：{request.Url.AbsolutePath}");
            }
            string body = null;
            var args = method.GetParameters().Select(par =>
            {
                if (par.IsDefined(typeof(CJsonBodyAttribute)))
                {
                    // The body is read only once and then reused, so several [CJsonBody]
                    // parameters each deserialize the same JSON.
                    body = body ?? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    return JsonConvert.DeserializeObject(body, par.ParameterType);
                }
                var value = request.QueryString[par.Name];
                // A missing query value is passed as null; a present one is converted with
                // Convert.ChangeType, so "5" becomes int 5.
                return value == null ? null : Convert.ChangeType(value, par.ParameterType);
            }).ToArray();
            return method.Invoke(route.Item1, args);
        }
    }
}
