/*
 * Parses the redirect URI returned by the OneDrive sign-in into an authorization code or error
 * fields. The constructor walks the query string once and ignores any key it does not recognize.
 * Fields whose key is absent stay null.
 */
using System;

namespace GalvoRa.assets.core
{
    public class JPOneDriveAuthResult
    {
        /// <summary>
        /// 授权码
        /// </summary>
        public string AuthorizeCode { get; private set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorDescription { get; private set; }

        /// <summary>
        /// 初始化 JPOneDriveAuthResult 实例
        /// </summary>
        /// <param name="resultUri">授权成功时 Uri 的值应该类似于： https://login.live.com/oauth20_desktop.srf?code=M40d4b9bd-869a-1320-8a07-c7f06db2fb99&lc=1033</param>
        public JPOneDriveAuthResult(Uri resultUri)
        {
            // 解析查询字符串以获取“代码”和“错误”参数
            foreach (var pair in resultUri.Query.TrimStart('?').Split('&'))
            {
                // Each pair splits on '=', so d[0] is the key and d[1] its value; with
                // code=abc&lc=1033 the lc pair matches no case.
                var d = pair.Split('=');
                switch (d[0])
                {
                    case "code":
                        // The code is stored undecoded, unlike the description below; a repeated
                        // key keeps its last value.
                        AuthorizeCode = d[1];
                        break;
                    case "error":
                        ErrorCode = d[1];
                        break;
                    case "error_description":
                        // Only the description is percent-decoded, so %20 becomes a space.
                        ErrorDescription = Uri.UnescapeDataString(d[1]);
                        break;
                }
            }
        }
    }
}
