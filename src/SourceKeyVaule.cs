/*
 * Holds a loosely typed key paired with a display string value.
 */
namespace IxlaRo
{
    public class SourceKeyVaule
    {
        public object Key { get; set; }
        public string Value { get; set; }
    }
}
