using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanleVel.Specification;
using Xunit;

namespace LanleVelSpecification.Tests
{
    public class AddressBookTests
    {
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "book_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Job9_AddressBookSeedsCompaniesImportsAndSifProfiles()
        {
            var dir = NewFolder();
            var book = new MasterAddressBook(dir, "Address.db");
            Assert.Equal(new[] { "Customer", "Vendor", "Installer", "Manufacturer" }, book.ReadAllCompanyTYPE());
            Assert.Equal(new[] { "N", "R", "Q", "RL" }, book.ReadOrderTYPE().Select(o => o.code));
            Assert.Equal(new[] { "ProjectSpec" }, book.GetCustomSIFProfileName());

            book.InsertCompanyAddressSQLite(new CompanyInformation { Company = "Acme Corp", City = "Paris", Address2 = "Bldg 1" });
            var acme = book.GetAllCompanyInfo(book.ConnectionString).Single();
            acme.City = "Lyon";
            acme.Address2 = "Bldg 2";
            book.UpdateCompanyAddress(acme.ID.Value, acme);

            File.WriteAllText(dir + "in.csv", "COMPANY,CITY\nBeta Inc,Rome\n");
            Assert.Equal(DialogResult.Yes, book.ImportCompanyAddressCSV(dir + "in.csv"));
            File.WriteAllText(dir + "in.cif", "[Company]\nCompany=Gamma LLC\nCity=Oslo\nZip=0150\n");
            Assert.Equal(DialogResult.Yes, book.ImportPSCIF(dir + "in.cif"));
            Assert.Equal(new[] { "Gamma LLC" }, book.SearchCompanys("Gamma"));
            book.DeleteCompany("Beta Inc");
            var all = book.GetAllCompanyInfo(book.ConnectionString);
            Assert.Equal(new[] { "Acme Corp|Lyon|Bldg 2", "Gamma LLC|Oslo|" }, all.Select(c => c.Company + "|" + c.City + "|" + c.Address2));
            Assert.Equal("0150", all[1].PostalCode);

            var codes = new CustomSIFCodes { Profile = "Mine" };
            book.InsertCustomSIFCodes(codes);
            codes.PartDescriptionExt = "X1";
            book.UpdateCustomSIFCodes("Mine", codes);
            Assert.Equal("X1", book.GetCustomSIFCodes("Mine").PartDescriptionExt);
            book.DeleteCustomProfile("Mine");
            Assert.Equal(new[] { "ProjectSpec" }, book.GetCustomSIFProfileName());
        }

        [Fact]
        public void DeleteCompanyDeletesOnlyThatCompany()
        {
            var book = new MasterAddressBook(NewFolder(), "Address.db");
            book.InsertCompanyAddressSQLite(new CompanyInformation { Company = "Acme" });
            book.InsertCompanyAddressSQLite(new CompanyInformation { Company = "Acme Corp" });
            book.DeleteCompany("Acme");
            Assert.Equal(new[] { "Acme Corp" }, book.GetAllCompanyInfo(book.ConnectionString).Select(c => c.Company));
        }

        [Fact]
        public void DeleteCustomProfileKeepsProfilesContainingItsName()
        {
            var book = new MasterAddressBook(NewFolder(), "Address.db");
            book.InsertCustomSIFCodes(new CustomSIFCodes { Profile = "Spec" });
            book.DeleteCustomProfile("Spec");
            Assert.Equal(new[] { "ProjectSpec" }, book.GetCustomSIFProfileName());
        }

        [Fact]
        public void SearchRowFindsTheMatchingCompanies()
        {
            var book = new MasterAddressBook(NewFolder(), "Address.db");
            book.InsertCompanyAddressSQLite(new CompanyInformation { Company = "Acme Corp" });
            book.InsertCompanyAddressSQLite(new CompanyInformation { Company = "Beta Inc" });
            Assert.Equal(new[] { "Acme Corp" }, book.searchRow("Acme").Select(r => (string)r["COMPANY"]));
        }

        [Fact]
        public void CsvImportKeepsAQuotedCommaInItsFieldAndReportsAFileItCannotRead()
        {
            var dir = NewFolder();
            var book = new MasterAddressBook(dir, "Address.db");
            File.WriteAllText(dir + "in.csv", "COMPANY,ADDRESS1,CITY\nBeta Inc,\"1 Main St, Suite 4\",Rome\n");
            Assert.Equal(DialogResult.Yes, book.ImportCompanyAddressCSV(dir + "in.csv"));
            var beta = book.GetAllCompanyInfo(book.ConnectionString).Single();
            Assert.Equal("1 Main St, Suite 4|Rome", beta.Address1 + "|" + beta.City);
            Assert.Throws<FileNotFoundException>(() => book.ImportCompanyAddressCSV(dir + "missing.csv"));
        }

        [Fact]
        public void CifImportKeepsApostrophesAsWritten()
        {
            var dir = NewFolder();
            var book = new MasterAddressBook(dir, "Address.db");
            File.WriteAllText(dir + "in.cif", "[Company]\nCompany=O'Neil & Sons\nAddress1=1 King's Road\n");
            Assert.Equal(DialogResult.Yes, book.ImportPSCIF(dir + "in.cif"));
            var company = book.GetAllCompanyInfo(book.ConnectionString).Single();
            Assert.Equal("O'Neil & Sons|1 King's Road", company.Company + "|" + company.Address1);
        }

        [Fact]
        public void ReopeningAnAddressBookDoesNotSeedAgain()
        {
            var dir = NewFolder();
            new MasterAddressBook(dir, "Address.db");
            var book = new MasterAddressBook(dir, "Address.db");
            Assert.Equal(4, book.ReadAllCompanyTYPE().Count);
            Assert.Single(book.GetCustomSIFProfileName());
        }

        [Fact]
        public void FailedInsertIsReportedNotDropped()
        {
            var dir = NewFolder();
            new MasterAddressBook(dir, "Address.db").PerformCommand("DROP TABLE TAX;"); // an older book without the tax table
            var book = new MasterAddressBook(dir, "Address.db");
            Assert.ThrowsAny<Exception>(() => book.InsertAddedTax(new TaxInformation { Description = "VAT", TaxRate = 5 }));
        }
    }
}
