/*
 * Entity for one word within a test, holding its result string and a link back to the owning
 * tblTest.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblTestWord
    {
        public Nullable<int> TestId { get; set; }
        public Nullable<int> WordId { get; set; }
        public string Result { get; set; }
        public int TestWordsId { get; set; }
    
        public virtual tblTest tblTest { get; set; }
    }
}
