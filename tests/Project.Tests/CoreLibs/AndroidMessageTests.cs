using Core.Android.Message;
using Project.Tests.Android;
using Xunit;

namespace Project.Tests.CoreLibs
{
    [Collection("PhoneStandIn")]
    public class AndroidMessageTests
    {
        [Fact]
        public void MessagesFromPhoneAgentBuildNamedThreads()
        {
            using (var phone = new PhoneStandIn())
            {
                phone.Write("contacts.json", "[{\"name\":\"Alice\",\"phones\":[\"+1 555 1234567\"]}]");
                phone.Write("messages.json", "[{\"address\":\"5551234567\",\"body\":\"hi\",\"date\":1700000000000,\"type\":2}]");

                var chats = new AndroidMessage(phone.HttpAddress).GetMessage();

                var chat = Assert.Single(chats);
                Assert.Equal(1, chat.CId);
                Assert.Equal("Alice", chat.CName);
                var message = Assert.Single(chat.SmsMessage);
                Assert.Equal("hi", message.MName);
                Assert.True(message.HasSent);
            }
        }
    }
}
