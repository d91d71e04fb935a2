namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A collection that owns its items and is itself owned by a component that knows an O: a
	/// control (which is its own O) or an item of an outer collection. Its own O is its owner's.
	/// </summary>
	public class ControlOwnedSelfOwningComponentCollection<T, O> : SelfOwningComponentCollection<T>, ISubComponent<O>, IAddedSubComponent<ISubComponent<O>>
		where T : IAddedSubComponent<SelfOwningComponentCollection<T>>
	{
		O ISubComponent<O>.Owner { get { return Owner == null ? default(O) : Owner.Owner; } }

		public new ISubComponent<O> Owner { get; set; }
	}
}
