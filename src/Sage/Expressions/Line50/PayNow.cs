/*
 * Builds a small XML record of a payment request (document kind, vendor, customer reference,
 * amount, date, currency and company), encrypts it as a string and appends the result to the
 * configured landing page URL, returning that URL as the payment button link. The XML is written
 * into an in-memory StringWriter. It must be fully closed before it is read back for encryption.
 */
#pragma warning disable 1591
using System;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using System.Security;
using Sage.cryptography;
using Sage.Intergration.SagePay.Payments;

namespace Sage.Expressions.Line50
{
    [FunctionLibrary(FunctionLibraryOptions.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PayNow
    {
        public static string CreateSagePayButton(string sSagePayVendorId, string sCustomerRef, long invoiceNumber, double amount, DateTime date, string currency, string format, string companyID)
        {
            // Get the landing page URL from configuration
            Configuration config = new Configuration();
            string _buttonUrl = config.ServerInfo.SagePayLandingPage;

            // Write out the details as XML
            StringWriter sw = new StringWriter();
            // Formatting.None keeps the XML on one line with no indentation, so the encrypted text
            // covers only the element content.
            XmlTextWriter w = new XmlTextWriter(sw);
            w.Formatting = Formatting.None;

            // The format is matched after lowering its case, so "Invoice" and "INVOICE" both take
            // the invoice branch; only that branch adds the invoice number.
            switch (format.ToLower())
            {
                case "invoice":
                    w.WriteStartElement("Invoice");
                    w.WriteElementString("InvNo", invoiceNumber.ToString());
                    break;
                case "letter":
                    w.WriteStartElement("Letter");
                    break;
                case "statement":
                    w.WriteStartElement("Statement");
                    break;
            }

            w.WriteElementString("Vendor", sSagePayVendorId);
            w.WriteElementString("CustRef", sCustomerRef);
            // Invariant culture with "0.00" always gives a dot and two decimals, e.g. 1234.5
            // becomes "1234.50" whatever the machine's locale.
            w.WriteElementString("Amount", amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            // ToShortDateString follows the current culture, so the date text depends on the
            // machine's regional settings.
            w.WriteElementString("Date", date.ToShortDateString());
            w.WriteElementString("Currency", currency);
            w.WriteElementString("Company", companyID);
            

            // Closes the root element opened in the switch, after all the shared child elements.
            w.WriteEndElement();
            // Closing flushes the writer into sw; reading sw before this could miss buffered
            // output.
            w.Close();

            // Encrypt the XML
            var cipher = new StringCipher();
            // Key and IV are set before Encrypt is called; both are literal hex values, so every
            // button uses the same pair.
            cipher.KeyFromHex = "00112233445566778899AABBCCDDEEFF";
            cipher.IV = "0F0E0D0C0B0A09080706050403020100";
            // The ciphertext is appended with no separator, so the configured URL must already end
            // with whatever should come before the payload.
            _buttonUrl += cipher.Encrypt(sw.ToString());

            return _buttonUrl;
        }
    }
}
#pragma warning restore 1591
