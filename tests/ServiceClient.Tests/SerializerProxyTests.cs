/*
 * Checks that SerializerProxy in JSON mode turns values into text and back unchanged, in plain,
 * compressed and URL-form modes. It also checks that empty or null content yields defaults and
 * that SerializerManager rejects a format it does not support.
 */
using Kingdee.BOS.IK3Cloud.ServiceFacade.KDServiceClient.CDP;
using System;
using System.Text;
using Xunit;

namespace ServiceClient.Tests
{
    public class SerializerProxyTests
    {
        /// <summary>
        /// A record has value equality, so Assert.Equal compares its fields rather than its
        /// references.
        /// </summary>
        public record Sample(string Name, int Count);

        /// <summary>
        /// The sample mixes multi-byte characters with quotes, so the round trips cover both
        /// encoding and JSON escaping.
        /// </summary>
        private static readonly Sample sample = new Sample("扩展包 \"one\"", 3);

        [Fact]
        public void ValuesGoToTextAndBack()
        {
            var proxy = new SerializerProxy(MessageFormats.Json, Encoding.UTF8);
            Assert.Equal(sample, proxy.Deserialize(proxy.Serialize(sample), typeof(Sample)));
            Assert.Equal(42, proxy.Deserialize(proxy.Serialize(42), typeof(int)));
            Assert.Equal(SessionModel.NoSession, proxy.Deserialize(proxy.Serialize(SessionModel.NoSession), typeof(SessionModel)));
            Assert.Equal("text", proxy.Deserialize(proxy.Serialize("text"), typeof(string)));
            var time = new DateTime(2026, 12, 14, 8, 30, 15, 250, DateTimeKind.Utc);
            var back = (DateTime)proxy.Deserialize(proxy.Serialize(time), typeof(DateTime));
            Assert.Equal(time, back);
            // Kind is checked on its own because DateTime equality compares ticks only and ignores
            // Kind.
            Assert.Equal(DateTimeKind.Utc, back.Kind);
        }

        [Fact]
        public void CompressedTextComesBackEqual()
        {
            var proxy = new SerializerProxy(MessageFormats.Json, Encoding.UTF8, true);
            string text = proxy.Serialize(sample);
            Assert.NotEqual(new SerializerProxy(MessageFormats.Json, Encoding.UTF8).Serialize(sample), text);
            Assert.Equal(sample, proxy.Deserialize(text, typeof(Sample)));
            Assert.Equal("扩展包", proxy.Deserialize(proxy.Serialize("扩展包"), typeof(string)));
        }

        [Fact]
        public void UrlFormEncodedTextComesBackEqual()
        {
            // Compression is off and the last flag, URL-form encoding, is on, so braces and quotes
            // must come out escaped.
            var proxy = new SerializerProxy(MessageFormats.Json, Encoding.UTF8, false, "", true);
            string text = proxy.Serialize(sample);
            Assert.DoesNotContain("{", text);
            Assert.DoesNotContain("\"", text);
            Assert.Equal(sample, proxy.Deserialize(text, typeof(Sample)));
        }

        [Fact]
        public void EmptyContentGivesDefaults()
        {
            var proxy = new SerializerProxy(MessageFormats.Json, Encoding.UTF8);
            Assert.Equal(0, proxy.Deserialize("", typeof(int)));
            Assert.Null(proxy.Deserialize(null, typeof(Sample)));
        }

        [Fact]
        public void UnsupportedFormatThrows()
        {
            // The cast integer matches no format the factory handles, and the exception message
            // has to name that number.
            var ex = Assert.Throws<Exception>(() => SerializerManager.Create((MessageFormats)7, Encoding.UTF8, false));
            Assert.Contains("7", ex.Message);
        }
    }
}
