/*
 * Entity class for a news item with short and long text, a type, an optional date and a required
 * IsActive flag.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_News
    {
        public int news_Id { get; set; }
        public string news_Title { get; set; }
        public string news_ShortDescription { get; set; }
        public string news_LongDescription { get; set; }
        public Nullable<System.DateTime> news_Date { get; set; }
        public string news_Type { get; set; }
        public bool news_IsActive { get; set; }
    }
}
