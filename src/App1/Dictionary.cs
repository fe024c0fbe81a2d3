/*
 * Holds one dictionary entry: a term paired with its description text.
 */
using SQLite;

namespace App1
{
    public class Dictionarys 
    {
        
        public string Term { get; set; }
        public string Description { get; set; }
    }
}
