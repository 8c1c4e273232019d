using System.Data;
using Xunit;

namespace Kfpz.Tests
{
    public class LicenseInfoProviderTests
    {
        [Fact]
        public void SupportTextShowsTheStoredLicenceNumber()
        {
            using (Database db = new Database())
                Assert.Equal("Informacja dla pomocy technicznej: Kfpz 1.2.0." + System.Environment.NewLine
                    + "Nr licencji: A10001, Dealer: FIRMA PRZYKŁADOWA SP. Z O.O.", LicenseInfoProvider.LoadLicenseInfo());
        }

        [Fact]
        public void SupportTextNamesTheDealerWithAddressAndNip()
        {
            using (Database db = new Database())
            {
                db.Execute("update Zzzqa_Kfpz_Ustawienia set UsLicNazwa='Hurt Kasztan', UsLicUlica='Lipowa', UsLicNrDomu='12', UsLicNrLokalu='3', "
                    + "UsLicKodPt='00-950', UsLicMiejsc='Warszawa', UsLicNip='123-456-32-18', UsLicNr='" + Pelmeto.Utils.PasswordCipher.ZaKoduj("6561792") + "'");
                DataRow row = db.Rows("select * from Zzzqa_Kfpz_Ustawienia").Rows[0];
                Assert.EndsWith("Nr licencji: 64200000, Dealer: Hurt Kasztan,Lipowa 12 m. 3,00-950 WarszawaNIP 123-456-32-18", LicenseInfoProvider.BuildLicenseInfo(row));
                // With street, house, flat and NIP empty, the address shrinks to the postcode and
                // town, with no stray separators or NIP.
                row["UsLicUlica"] = row["UsLicNrDomu"] = row["UsLicNrLokalu"] = row["UsLicNip"] = "";
                Assert.EndsWith("Dealer: Hurt Kasztan,00-950 Warszawa", LicenseInfoProvider.BuildLicenseInfo(row));
            }
        }
    }
}
