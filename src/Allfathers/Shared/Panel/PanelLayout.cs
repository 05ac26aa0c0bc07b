/*
 * Plain data structs: a section, key and order layout entry, and a guid and version candidate.
 */
namespace Allfathers.Shared.Panel
{
    public struct LayoutInput
    {
        public string Section;
        public string Key;
        public int    Order;
    }

    public struct PanelCandidate
    {
        public string Guid;
        public int    Version;
    }
}
