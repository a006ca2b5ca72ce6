// Stands in for the card payment gateway (an outside service, not here) that the handheld's authorization screen
// sends card charges to. Each charge is approved or declined by rule from the card and amount it is given:
// a positive amount is required; a card on file needs the payment key this gateway gave it; a card number must
// pass the Luhn check, its expiry month must not have ended and a CVV, when given, must be 3 or 4 digits.
// Response codes: "1" approved, "2" declined, "3" charge not valid.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace CardGateway
{
    public class Charge
    {
        public decimal Amount { get; set; }
        public string CardNumber { get; set; } = "";
        public string Cardholder { get; set; } = "";
        public string Cvv { get; set; } = "";
        public int ExpMonth { get; set; }
        public int ExpYear { get; set; }
        public string Zip { get; set; } = "";
        /// <summary>The key of a card on file; empty for a card charged from its number.</summary>
        public string PaymentKey { get; set; } = "";
        /// <summary>The caller's reference for the charge, handed back as the order id.</summary>
        public string OrderId { get; set; } = "";
    }

    public class Reply
    {
        public bool Approved { get; set; }
        public string ResponseCode { get; set; } = "";
        public string Message { get; set; } = "";
        public string ApprovalCode { get; set; } = "";
        public string TransactionId { get; set; } = "";
        public string OrderId { get; set; } = "";
        /// <summary>The key the card can be charged by later (the card's digits never come back).</summary>
        public string PaymentKey { get; set; } = "";
    }

    public static class Gateway
    {
        static long lastTransaction = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;

        public static Reply Authorize(Charge charge)
        {
            string number = new string((charge.CardNumber ?? "").Where(char.IsDigit).ToArray());
            string key = string.IsNullOrWhiteSpace(charge.PaymentKey) ? KeyOf(number) : charge.PaymentKey.Trim();
            string refused = null, code = "2";
            if (charge.Amount <= 0) { refused = "Amount must be more than zero"; code = "3"; }
            else if (!string.IsNullOrWhiteSpace(charge.PaymentKey)) { if (!IsKey(key)) refused = "Card on file not known"; }
            else if (number.Length < 13 || number.Length > 19 || !Luhn(number)) refused = "Invalid card number";
            else if (charge.ExpYear < 1 || charge.ExpMonth < 1 || charge.ExpMonth > 12 || new DateTime(charge.ExpYear, charge.ExpMonth, 1).AddMonths(1) <= DateTime.Today) refused = "Card expired";
            else if (!string.IsNullOrEmpty(charge.Cvv) && (charge.Cvv.Length < 3 || charge.Cvv.Length > 4 || !charge.Cvv.All(char.IsDigit))) refused = "Invalid CVV";

            var reply = new Reply { OrderId = charge.OrderId ?? "", TransactionId = Interlocked.Increment(ref lastTransaction).ToString() };
            if (refused != null)
            {
                reply.ResponseCode = code;
                reply.Message = refused;
                return reply;
            }
            reply.Approved = true;
            reply.ResponseCode = "1";
            reply.Message = "Approved";
            reply.PaymentKey = key;
            reply.ApprovalCode = (BitConverter.ToUInt32(Hash(key + "|" + charge.Amount.ToString("0.00") + "|" + reply.TransactionId), 0) % 1000000).ToString("000000");
            return reply;
        }

        static bool Luhn(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return sum % 10 == 0;
        }

        // A key is "K", the card's last four digits and a check made from them, so the gateway knows its own keys.
        static string KeyOf(string number)
        {
            string last4 = number.Length >= 4 ? number.Substring(number.Length - 4) : number;
            return "K" + last4 + Check(number);
        }

        static bool IsKey(string key) => key.Length == 17 && key[0] == 'K';

        static string Check(string number) => string.Concat(Hash("card|" + number).Take(6).Select(b => b.ToString("X2")));

        static byte[] Hash(string text) => SHA256.HashData(Encoding.UTF8.GetBytes(text));
    }
}
