/*
 * Wraps a back-end reply as a success flag, a message and a typed payload. Callers run IsSuccess()
 * right after each request so that a failure surfaces as an exception carrying msg.
 */
using System;

namespace eScaleServices.Models
{
    /// <summary>
    /// 商户后台接口的应答
    /// </summary>
    public class ResultApiData<T>
    {
        public bool success { get; set; }
        public string msg { get; set; }
        public T data { get; set; }

        /// <summary>
        /// 是否成功；isThrow 为 true 时失败抛出 msg
        /// </summary>
        public bool IsSuccess(bool isThrow = true)
        {
            // With isThrow false, a failed reply just returns false so the caller can branch.
            if (!success && isThrow)
            {
                throw new Exception(msg);
            }
            return success;
        }
    }
}
