/*
 * Entity class naming one image file, linked to a news item by the nullable news_Id.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_NewsImages
    {
        public int newsImage_Id { get; set; }
        public Nullable<int> news_Id { get; set; }
        public string newsImage_Name { get; set; }
    }
}
