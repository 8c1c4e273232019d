using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Pelmeto;
using Pelmeto.Utils;
using Xunit;

namespace Kfpz.Tests
{
    public class RuleTests
    {
        [Fact]
        public void PasswordsRoundTripAndPlainTextStaysAsWritten()
        {
            foreach (string text in new[] { "", "t10r10", "Zażółć gęślą jaźń ~ 42" })
            {
                Assert.Equal(text, PasswordCipher.OdKoduj(PasswordCipher.ZaKoduj(text)));
                Assert.NotEqual(text, PasswordCipher.ZaKoduj(text));
            }
            Assert.Equal("Rejestracja nie powiodła się", PasswordCipher.OdKoduj("Rejestracja nie powiodła się"));
            Assert.Equal("ŁfZąD~PnŁŻŻ", PasswordCipher.OdKoduj("ŁfZąD~PnŁŻŻ"));
            Assert.Equal("~ABC", PasswordCipher.OdKoduj("~ABC"));
        }

        [Fact]
        public void SerialAndLicenceFileArithmeticRefusesWrongSums()
        {
            Assert.Equal(32, MatmaU.Potega2(5));
            Assert.Equal(new byte[] { 0x1, 0x1, 0x0 }, MatmaU.StrToByte("0E1", "AO"));
            Assert.Equal(new byte[] { 0x12, 0xF0 }, MatmaU.ConvertFrom4To8(new byte[] { 1, 2, 15, 0 }));
            Assert.Equal(0x1E, MatmaU.Checksum(new byte[] { 15, 15 }));
            Assert.Equal(0x04, MatmaU.Checksum(new byte[] { 200, 60 }));
            Assert.False(MatmaU.TestSum(new byte[] { 0x20, 15, 15 }));
            Assert.False(MatmaU.TestSum(new byte[] { 0 }));
            Assert.Throws<FormatException>(() => MatmaU.StrToByte("G", "AO"));
        }

        [Fact]
        public void DatesAndPeriods()
        {
            Assert.Equal(new DateTime(2027, 1, 9), CzasU.StrToData("20270109"));
            Assert.Throws<FormatException>(() => CzasU.StrToData("2027-01-09"));
            using (DevExpress.XtraEditors.DateEdit from = new DevExpress.XtraEditors.DateEdit())
            using (DevExpress.XtraEditors.DateEdit to = new DevExpress.XtraEditors.DateEdit())
            {
                CzasU.SetOkresRok(from, to, -1);
                Assert.Equal(new DateTime(DateTime.Today.Year - 1, 1, 1), from.DateTime);
                Assert.Equal(new DateTime(DateTime.Today.Year - 1, 12, 31), to.DateTime);
            }
        }

        [Fact]
        public void ValidationRules()
        {
            Assert.False(new VrNiePuste().Validate(null, " "));
            Assert.False(new VrNiePuste().Validate(null, null));
            Assert.True(new VrNiePuste().Validate(null, "x"));
            Assert.True(new VrEmail(false).Validate(null, "faktury@kasztan.example"));
            Assert.False(new VrEmail(false).Validate(null, "faktury@kasztan"));
            Assert.False(new VrEmail(false).Validate(null, ""));
            Assert.True(new VrEmail(true).Validate(null, ""));
            Assert.True(new VrLiczbaInt().Validate(null, "587"));
            Assert.False(new VrLiczbaInt().Validate(null, "58.7"));
            Assert.True(new VrDirExists().Validate(null, Path.GetTempPath()));
            Assert.False(new VrDirExists().Validate(null, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
            VrNieZerowyIndeksLookUp reason = new VrNieZerowyIndeksLookUp("Podaj przyczynę korekty");
            Assert.Equal("Podaj przyczynę korekty", reason.ErrorText);
            Assert.True(reason.Validate(null, 2));
            Assert.False(reason.Validate(null, 0));
            Assert.False(reason.Validate(null, null));
        }

        [Fact]
        public void SqlNumbersAndColumnNamesDoNotDependOnCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            try
            {
                Assert.Equal("12.5", ConvertU.ToSqlNumber(12.5m));
                Assert.Equal("7.25", ConvertU.ToSqlNumber(7.25d));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(DataSchema.Alias(DataSchema.GroupPercentFields.PgProcent), DataSchema.FieldName(DataSchema.GroupPercentFields.PgProcent));
            Assert.Equal("NrPelny", DataSchema.Alias(DataSchema.DocumentFields.dok_NrPelny));
        }
    }
}
