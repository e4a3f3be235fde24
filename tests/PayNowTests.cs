/*
 * Checks the payment link PayNow builds. After the landing-page prefix the link must carry hex
 * ciphertext that decrypts, with the test's AES key and IV in CBC mode, to UTF-8 XML. The root
 * element follows the format argument, so "letter" gives Letter, and the letter and statement
 * documents carry no InvNo.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Sage.Expressions.Line50;
using Xunit;

public class PayNowTests
{
    const string LandingPage = "http://localhost:8080/paynow?data=";

    static XElement Document(string link)
    {
        Assert.StartsWith(LandingPage, link);
        using Aes aes = Aes.Create();
        aes.Key = Convert.FromHexString("00112233445566778899AABBCCDDEEFF");
        // DecryptCbc strips PKCS7 padding by default and throws if the key, IV or padding do not
        // match.
        byte[] plain = aes.DecryptCbc(Convert.FromHexString(link.Substring(LandingPage.Length)), Convert.FromHexString("0F0E0D0C0B0A09080706050403020100"));
        return XElement.Parse(Encoding.UTF8.GetString(plain));
    }

    [Fact]
    public void PaymentLinkCarriesTheEncryptedInvoice()
    {
        XElement invoice = Document(PayNow.CreateSagePayButton("VENDOR1", "CUST01", 1001, 12.5, new DateTime(2021, 3, 15), "GBP", "INVOICE", "COMP1"));
        Assert.Equal("Invoice", invoice.Name.LocalName);
        Assert.Equal("1001", (string)invoice.Element("InvNo"));
        Assert.Equal("VENDOR1", (string)invoice.Element("Vendor"));
        Assert.Equal("CUST01", (string)invoice.Element("CustRef"));
        // The amount is written with two decimals, so 12.5 becomes "12.50".
        Assert.Equal("12.50", (string)invoice.Element("Amount"));
        Assert.Equal("GBP", (string)invoice.Element("Currency"));
        Assert.Equal("COMP1", (string)invoice.Element("Company"));
    }

    [Theory]
    [InlineData("letter", "Letter")]
    [InlineData("Statement", "Statement")]
    public void OnlyAnInvoiceCarriesTheInvoiceNumber(string format, string root)
    {
        XElement document = Document(PayNow.CreateSagePayButton("VENDOR1", "CUST01", 1001, 7, new DateTime(2021, 3, 15), "GBP", format, "COMP1"));
        Assert.Equal(root, document.Name.LocalName);
        Assert.Null(document.Element("InvNo"));
        Assert.Equal("7.00", (string)document.Element("Amount"));
    }
}
