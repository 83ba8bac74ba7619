/*
 * Entity for one word in a test, holding its result text and a link back to the test.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblTestWordsQ
    {
        public Nullable<int> TestId { get; set; }
        public int WordId { get; set; }
        public string Result { get; set; }
    
        public virtual tblTestsQ tblTestsQ { get; set; }
    }
}
