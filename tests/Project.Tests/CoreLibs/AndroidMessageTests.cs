using Core.Android.Message;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class AndroidMessageTests
    {
        [Fact]
        public void MessagesFromPhoneAgentBuildNamedThreads()
        {
            // Phone agent stand-in: POST /query {"uri"} answers a path, GET on the path answers the rows of that uri.
            var rows = new Dictionary<string, object>
            {
                ["content://com.android.contacts/data/phones"] = new[] { new { display_name = "Alice", data1 = "+1 555 1234567" } },
                ["content://mms-sms/conversations?simple=true"] = new[] { new { _id = 7, recipient_ids = "3", type = 0, message_count = 1, snippet = "hi" } },
                ["content://mms-sms/canonical-addresses"] = new[] { new { _id = 3, address = "5551234567" } },
                ["content://sms/"] = new[] { new { _id = 1, thread_id = 7, type = 2, status = 0, body = "hi", address = "5551234567" } },
            };
            var uris = new List<string>();
            using (var server = new LocalServer((request, body) =>
            {
                if (request.HttpMethod == "POST")
                {
                    uris.Add(JsonConvert.DeserializeObject<Dictionary<string, string>>(body)["uri"]);
                    return JsonConvert.SerializeObject(new { path = "/rows/" + (uris.Count - 1) });
                }
                return rows.TryGetValue(uris[int.Parse(request.Url.Segments.Last())], out var data) ? JsonConvert.SerializeObject(data) : "[]";
            }))
            {
                var chats = new AndroidMessage(server.Url.Substring(7).TrimEnd('/')).GetMessage();

                var chat = Assert.Single(chats);
                Assert.Equal(7, chat.CId);
                Assert.Equal("Alice", chat.CName);
                var message = Assert.Single(chat.SmsMessage);
                Assert.Equal("hi", message.MName);
                Assert.True(message.HasSent);
            }
        }
    }
}
