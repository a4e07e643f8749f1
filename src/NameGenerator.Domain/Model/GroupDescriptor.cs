/*
 * A group of names and how many names it holds.
 */
namespace NameGenerator.Domain.Model
{
    public class GroupDescriptor
    {
        public string Name { get; set; }
        public int TagsCount { get; set; }
    }
}
