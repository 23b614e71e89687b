using Core.Tracing;
using Core.Tracing.Enum;
using System;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class TracingTests
    {
        [Fact]
        public void UsageEventReachesTrackingServer()
        {
            using (var server = new LocalServer((context, body) => "ok"))
            {
                TracingUserAction.Instance.TrackingServer = server.Url + "collect";
                TracingUserAction.Instance.SubmitAction(EventCategory.Recover_SDCard, EventAction.HP_Show, "Card：A");

                Assert.True(server.Requests.TryTake(out var request, TimeSpan.FromSeconds(20)));
                Assert.Equal("/collect", request.Url.AbsolutePath);
                Assert.Equal("SD Recovery", request.QueryString["ec"]);
                Assert.Equal("SR HP Show", request.QueryString["ea"]);
                Assert.Equal("Card:A", request.QueryString["el"]);
            }
        }
    }
}
