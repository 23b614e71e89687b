using Core.BasicHttpLib.imp;
using Core.Http;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;

namespace Module.FeedBack.Uitilites
{
    /// <summary>
    /// Sends one feedback ticket to the feedback server (app setting "FeedbackServer"): the requester's email,
    /// the HTML body, the language and the product version as form fields, with the model's file attached when
    /// it has one. The server's answer goes to result: its body on success, "422" when it holds the same ticket
    /// already. A failed upload reports progress (0, 0, taskId) and no result.
    /// </summary>
    public class FeedbackUpload
    {
        public static string ServerAddress { get; set; } = ConfigurationManager.AppSettings["FeedbackServer"];

        public async Task UpLoadFile(string email, string body, string language, string version, FBUploadModel uploadModel,
            Action<double, long, string> progress, Action<string> result)
        {
            var fields = new Dictionary<string, string>
            {
                { "email", email }, { "body", body }, { "language", language }, { "version", version }
            };
            bool sent = false;
            try
            {
                if (string.IsNullOrEmpty(ServerAddress))
                {
                    throw new InvalidOperationException("the app setting FeedbackServer is not set");
                }
                uploadModel.Url = ServerAddress;
                if (string.IsNullOrEmpty(uploadModel.SourcePath))
                {
                    // No attachment: the ticket's fields alone, as a plain form.
                    var answer = await new calriVioHttpCURD().SendFormUlr(ServerAddress, fields);
                    if ((int?)answer?.HttpStatusCode == 422)
                    {
                        result?.Invoke("422");
                        return;
                    }
                    sent = (int?)answer?.HttpStatusCode / 100 == 2;
                    if (sent)
                    {
                        result?.Invoke(answer.Body);
                    }
                }
                else
                {
                    sent = await new UploadFileUtil().FormUploadAsync(null, fields, uploadModel,
                        (percent, fileSize, speed, taskId) => progress?.Invoke(percent, fileSize, taskId), p => result?.Invoke(p));
                }
            }
            catch (WebException ex) when ((int?)(ex.Response as HttpWebResponse)?.StatusCode == 422)
            {
                result?.Invoke("422");
                return;
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("Feedback upload failed: " + ex.Message);
            }
            if (!sent)
            {
                progress?.Invoke(0, 0, uploadModel.TaskId);
            }
        }
    }
}
