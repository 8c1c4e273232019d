using System;
using System.Linq;
using System.Net.Mail;
using Xunit;

namespace Kfpz.Tests
{
    public class LabelTests
    {
        /// <summary>
        /// Every enum value needs a non-empty label distinct from the others, and the undefined
        /// value 99 must give the fallback.
        /// </summary>
        static void Distinct<T>(Func<T, string> label, string fallback) where T : struct
        {
            string[] labels = Enum.GetValues(typeof(T)).Cast<T>().Select(label).ToArray();
            Assert.All(labels, text => Assert.False(string.IsNullOrEmpty(text)));
            Assert.Equal(labels.Length, labels.Distinct().Count());
            // Going through object lets the int 99 be unboxed into the generic T.
            Assert.Equal(fallback, label((T)(object)99));
        }

        [Fact]
        public void EveryValueHasItsOwnLabel()
        {
            Distinct<LabelFormatter.KfsAlgorithm>(LabelFormatter.GetLabel, "");
            Distinct<ReportKind>(LabelFormatter.GetLabel, "");
            Distinct<OutputTarget>(LabelFormatter.GetLabel, "");
            Distinct<ItemKind>(LabelFormatter.GetLabel, "Nieokreślony");
            Distinct<StatusCode>(LabelFormatter.GetLabel, "");
            Distinct<MailPriority>(LabelFormatter.GetLabel, "Normalny");
            // Zzzqa_Kfpz_Grid has no label of its own and falls back to Nieokreślony.
            Assert.Equal(new[] { "Zestawienie przyjęć zewnętrznych", "Zestawienie faktur sprzedaży", "Zestawienie korekt faktur", "Nieokreślony" },
                new[] { AppConstants.Zest_PrzyjeciaZewnetrzne, AppConstants.Zest_FakturySprzedarzy, AppConstants.Zest_KorektyFaktur, AppConstants.Zzzqa_Kfpz_Grid }.Select(LabelFormatter.GetLabel));
        }

        [Fact]
        public void EveryValueHasItsOwnDescription()
        {
            Distinct<f>(EnumDescriptions.Describe, "Brutto");
            Distinct<i>(EnumDescriptions.Describe, "Brutto");
            Distinct<q>(EnumDescriptions.Describe, "Wszystkie");
            Distinct<l>(EnumDescriptions.Describe, "");
            Distinct<h>(EnumDescriptions.Describe, "Brutto");
            Distinct<o>(EnumDescriptions.Describe, "Rosnąco");
            Distinct<t>(EnumDescriptions.Describe, "Wszystkie");
            Distinct<g>(EnumDescriptions.Describe, "Wszystkie");
            // An undefined j gives the same text as Second.
            Assert.Equal(new[] { "Tak", "Nie", "Nie" }, new[] { j.First, j.Second, (j)99 }.Select(EnumDescriptions.Describe));
        }
    }
}
