/*
 * One name offered by the app, with the categories and groups it belongs to. HasBeenMarked is set
 * once the name has been shown or kept as a favourite, so that it is not offered again.
 */
using System.Collections.Generic;

namespace NameGenerator.Domain.Model
{
    public class ContentDescriptor
    {
        public ContentDescriptor(string tag, string category, string group)
        {
            Tag = tag;
            Categories = new List<string> { category };
            Groups = new List<string> { group };
        }

        public string Tag { get; }
        public IList<string> Categories { get; }
        public IList<string> Groups { get; }
        public bool HasBeenMarked { get; set; }
    }
}
