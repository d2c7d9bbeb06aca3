/*
 * Downloads a resource to a local file in two steps. GetResUri asks the remote resource service,
 * through the router base class, for the resource's URI, then DownloadFile opens an HTTP or FTP
 * request to that URI and LoadFile copies the response into the file.
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.Contract;
using Kingdee.BOS.ServiceFacade.KDServiceClientFx;
using System;
using System.Net;

namespace Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient
{
    public class ResourceServiceProxy : RouterServiceProxy, IResourceServiceProxy
    {
        public ResourceServiceProxy()
        {
            this.HostURL = IK3CloudClientProxyFactory.IK3CloudServiceUrl;

            this.SessionModel = CDP.SessionModel.NoSession;
            this.Format = CDP.MessageFormats.Json;
        }
        protected override void OnSetServiceName()
        {
            this.serviceName = "Kingdee.BOS.IK3Cloud.ServiceFacade.ResourceService";
        }

        #region 公共方法
        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="resKey">资源唯一Key</param>
        /// <param name="localFileName">本地文件路径</param>
        public void DownloadFile(string resKey, string localFileName)
        {
            // Throws if the returned string is not an absolute URI.
            Uri uri = new Uri(GetResUri(resKey));
            // Only http and ftp schemes are handled; any other scheme, such as https, falls to
            // default and the method returns without downloading or raising an error.
            switch (uri.Scheme.ToLower())
            {
                case "http":
                    HttpWebRequest http_client = WebRequest.Create(uri.AbsoluteUri) as HttpWebRequest;
                    LoadFile(http_client, localFileName);
                    break;
                case "ftp":
                    FtpWebRequest ftp_client = WebRequest.Create(uri.AbsoluteUri) as FtpWebRequest;
                    LoadFile(ftp_client, localFileName);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 通过扩展资源URL方式下载文件
        /// </summary>
        /// <param name="client"></param>
        /// <param name="localFileName"></param>
        private void LoadFile(WebRequest client, string localFileName)
        {
            // Copies in 1024-byte chunks; each write uses the count actually read, since a read
            // may return fewer bytes than the buffer, and Read returning 0 ends the loop.
            byte[] buff = new byte[1024];
            int c = 0; // 实际读取的字节数
            // FileMode.Create truncates any existing file; the using blocks close the writer,
            // stream and response even if a read throws.
            using (WebResponse response = client.GetResponse())
            using (System.IO.Stream stream = response.GetResponseStream())
            using (System.IO.BinaryWriter fw = new System.IO.BinaryWriter(System.IO.File.Open(localFileName, System.IO.FileMode.Create,
                System.IO.FileAccess.ReadWrite)))
            {
                while ((c = stream.Read(buff, 0, buff.Length)) > 0)
                {
                    fw.Write(buff, 0, c);
                }
            }
        }

        /// <summary>
        /// 获取资源URI
        /// </summary>
        /// <param name="resKey">文件REskey</param>
        /// <returns></returns>
        public string GetResUri(string resKey)
        {
            return this.ExecuteService<string>("GetResUri", resKey);
        }
        #endregion
    }
}
