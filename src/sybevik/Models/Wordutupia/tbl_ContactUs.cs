/*
 * Entity class for one contact submission, with sender details, message text, an optional date and
 * a nullable seen flag.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_ContactUs
    {
        public int contact_Id { get; set; }
        public string contact_Name { get; set; }
        public string contact_Email { get; set; }
        public string contact_Phone { get; set; }
        public string contact_Description { get; set; }
        public string contact_Website { get; set; }
        public Nullable<System.DateTime> contact_Date { get; set; }
        public Nullable<bool> contact_Seen { get; set; }
    }
}
