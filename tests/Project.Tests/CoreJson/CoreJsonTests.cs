using System.Collections.Generic;
using Xunit;
using CoreJsonConvert = Core.Json.JsonConvert;
using CoreJObject = Core.Json.JObject;

namespace Project.Tests.CoreJson
{
    public class CoreJsonTests
    {
        public class Item
        {
            public string Name { get; set; }
            public string Note { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void SerializeLeavesOutNullsAndDeserializeReadsBack()
        {
            var text = CoreJsonConvert.SerializeObject(new Item { Name = "a", Count = 3 });

            Assert.Equal("{\"Name\":\"a\",\"Count\":3}", text);
            var back = CoreJsonConvert.DeserializeObject<Item>(text);
            Assert.Equal("a", back.Name);
            Assert.Equal(3, back.Count);
            Assert.Equal(new List<int> { 1, 2 }, CoreJsonConvert.DeserializeObjectList<int>("[1,2]"));
            Assert.Equal("3", CoreJObject.GetProperty(text, "Count"));
            Assert.Null(CoreJObject.GetProperty(text, "Note"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("{not json")]
        public void BadOrEmptyTextGivesDefaultInsteadOfThrowing(string text)
        {
            Assert.Null(CoreJsonConvert.DeserializeObject<Item>(text));
            Assert.Null(CoreJsonConvert.DeserializeObjectList<int>(text));
        }

        [Fact]
        public void NullSerializesToEmptyAndGetPropertyThrowsOnBadText()
        {
            Assert.Equal("", CoreJsonConvert.SerializeObject(null));
            Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => CoreJObject.GetProperty("{not json", "a"));
        }
    }
}
