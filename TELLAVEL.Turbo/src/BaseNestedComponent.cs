/*
 * Lets an item kept in a self-owning collection reach two owners: the collection (type L) it was
 * added to, and that collection's own owner (type C). The collection reference lives in the single
 * private field of the two-parameter base. The collection-typed interface members of the
 * three-parameter class forward to that field by casting. The public Owner walks one more step up
 * and gives default(C) until the item has been added to a collection.
 */
namespace TELLAVEL.Turbo
{
    public abstract class BaseNestedComponentPartial<C, L> : IAddedSubComponent<L>, ISubComponent<L>
        where L : ISubComponent<C>
    {
        private L _owner = default(L);
        L IAddedSubComponent<L>.Owner { set { _owner = value; } }
        L ISubComponent<L>.Owner { get { return _owner;  } }
    }

    public abstract class BaseNestedComponentPartial<T, C, L> : BaseNestedComponentPartial<C, L>, IAddedSubComponent<SelfOwningComponentCollection<T>>, ISubComponent<SelfOwningComponentCollection<T>>
        where T : IAddedSubComponent<SelfOwningComponentCollection<T>>
        where L : SelfOwningComponentCollection<T>, ISubComponent<C>
    {
        private L _owner;
        public C Owner 
        { 
            get 
            {
                // Read through the interface, because the base keeps the collection in its own
                // private field.
                var l = ((ISubComponent<L>)this).Owner;
                if(l != null)
                    return ((ISubComponent<C>)l).Owner;

                return default(C);
            } 
        }

        /// <summary>
        /// Casting through object lets the SelfOwningComponentCollection&lt;T&gt; passed in be
        /// stored as L; a collection that isn't an L throws InvalidCastException here.
        /// </summary>
        SelfOwningComponentCollection<T> IAddedSubComponent<SelfOwningComponentCollection<T>>.Owner { set { ((IAddedSubComponent<L>)this).Owner = (L)(object)value; } }
        SelfOwningComponentCollection<T> ISubComponent<SelfOwningComponentCollection<T>>.Owner { get { return (SelfOwningComponentCollection<T>)((ISubComponent<L>)this).Owner; } }       
    }

    public abstract class BaseNestedComponent<T, C, L> : BaseNestedComponentPartial<T, C, L>, ISubComponent<C>
        where T : IAddedSubComponent<SelfOwningComponentCollection<T>>
        where L : SelfOwningComponentCollection<T>, ISubComponent<C>  
    {
    }
}
