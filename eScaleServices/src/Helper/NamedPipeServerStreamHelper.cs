/*
 * Opens a two-way named pipe server and blocks the calling thread until a client connects.
 */
using System.IO.Pipes;

namespace eScaleServices.Helper
{
    //命名管道服务器端监听线程
    public class NamedPipeServerStreamHelper
    {
        protected void OnStart()
        {
            NamedPipeServerStream namedPipe = new NamedPipeServerStream(
                    "MyPipe", // 管道名称
                    PipeDirection.InOut  // 双向通信
            );
            namedPipe.WaitForConnection();
        }
    }

}
