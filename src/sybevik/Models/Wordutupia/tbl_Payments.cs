/*
 * Entity class for a payment with a nullable user id, a decimal amount, a date and a free-text
 * payment type.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_Payments
    {
        public int payment_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<decimal> payment_Amount { get; set; }
        public Nullable<System.DateTime> payment_Date { get; set; }
        public string payment_Type { get; set; }
    }
}
