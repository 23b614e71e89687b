using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Xunit;

namespace Project.Tests.CoreLibs
{
    public class LanguagePackTests
    {
        // The switch tool needs WPF to merge the pack, so this follows its rules by hand: the default pack's "Config"
        // fields name it and its strings are the assembly's component/Language.xaml.
        [Fact]
        public void DefaultPackHoldsTheKeysTheCodeAsksFor()
        {
            var assembly = typeof(Resource.Utilities.LanguageModel).Assembly;
            var config = assembly.GetType("Resource.Utilities.Language.Default.Config");
            Assert.Equal("en-US", config.GetField("languageKey").GetValue(null));

            string baml;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
            {
                var entry = reader.Cast<DictionaryEntry>().Single(p => (string)p.Key == "language.baml");
                using (var stream = new MemoryStream())
                {
                    ((Stream)entry.Value).CopyTo(stream);
                    baml = Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            foreach (var key in new[] { "Product_Version", "SDCardRecvoer_Transmission_ProgressTip", "PromptWindow_Tranfering_Stop", "ListBoxHeade_Size", "Data_Category_Photo" })
                Assert.Contains(key, baml);
            Assert.Contains("Recovered {0}%", baml);
        }
    }
}
