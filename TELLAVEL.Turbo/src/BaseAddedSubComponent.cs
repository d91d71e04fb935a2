/*
 * Stores an owner that is set only through the IAddedSubComponent interface and read publicly
 * through Owner.
 */
using TELLAVEL.Web.Utils;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
    public abstract class BaseAddedSubComponent<O> : IAddedSubComponent<O>, ISubComponent<O>
    {
        O _owner;
        public O Owner { get { return _owner; } }
        O IAddedSubComponent<O>.Owner { set { _owner = value; } }
    }
}
