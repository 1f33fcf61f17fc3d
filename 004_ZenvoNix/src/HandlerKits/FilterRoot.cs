/*
 * Declares a tree node that holds one parent link and an array of child nodes.
 */
using ZenvoNix;

namespace HandlerKits
{
    public class FilterRoot
    {
        FilterRoot parent;
        FilterRoot[] children;
    }
}
