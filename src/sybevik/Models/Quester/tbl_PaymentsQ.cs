/*
 * Entity for a payment: an id, an optional user id, a decimal amount, a date and type text. Every
 * value except the id may be null.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_PaymentsQ
    {
        public int payment_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<decimal> payment_Amount { get; set; }
        public Nullable<System.DateTime> payment_Date { get; set; }
        public string payment_Type { get; set; }
    }
}
