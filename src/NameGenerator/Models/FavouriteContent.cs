/*
 * Holds an image string together with a name as one settable pair.
 */
namespace NameGenerator.Models
{
    public class FavouriteContent
    {
        public string Image { get; set; }
        public string Name { get; set; }
    }
}
