namespace TELLAVEL.Turbo
{
    /// <summary>
    /// Interface for ajax scripted components.
    /// </summary>
    public interface IScriptedComponent
    {
        /// <summary>
        /// Gets the script of the component.
        /// </summary>
        /// <returns>The script.</returns>
        string GetScript();
    }

    /// <summary>
    /// Direction of data flow for data controls.
    ///</summary>
    public enum DataDirection
    {
        /// <summary>
        /// None.
        /// </summary>
        None=0,
        /// <summary>
        /// Bind only.
        /// </summary>
        Bind = 1,
        /// <summary>
        /// Store only.
        /// </summary>
        Store=2,
        /// <summary>
        /// Both.
        /// </summary>
        Both=Bind|Store
    }


    /// <summary>
    /// This lets a control decide whether it renders its id attribute.
    /// </summary>
    public interface ICanRenderIdAttribute
    {
        bool RenderIdAttribute { get; set; }
    }

    /// <summary>
    /// Component owned by another object.
    /// </summary>
    public interface ISubComponent<O>
    {
        /// <summary>
        /// Gets the owner.
        /// </summary>
        O Owner { get; }
    }

    /// <summary>
    /// Component whose owner is assigned when added.
    /// </summary>
    public interface IAddedSubComponent<O> : ISubComponent<O>
    {
        /// <summary>
        /// Sets the owner.
        /// </summary>
        new O Owner { set; }
    }

    /// <summary>
    /// Scripted component with a client variable name.
    /// </summary>
    public interface IAssignedClientId : IScriptedComponent
    {
        /// <summary>
        /// Gets or sets the client variable name.
        /// </summary>
        string Variable { get; set; }
    }

    /// <summary>
    /// Handler of events raised by name.
    /// </summary>
    public interface IEventHandler
    {
        /// <summary>
        /// Raises the event.
        /// </summary>
        void RaiseEvent(string name, string argument);

        /// <summary>
        /// Gets the post scenario for the event.
        /// </summary>
        TELLAVEL.Turbo.Controls.PostScenario GetCurrentScenario(string name, string argument);
    }

    /// <summary>
    /// Provides a part of the hash string.
    /// </summary>
    public interface IHashStringPartProvider
    {
        /// <summary>
        /// Gets the hash string part.
        /// </summary>
        string HashStringPart { get; }
    }

    /// <summary>
    /// Named template with markup and script.
    /// </summary>
    public interface IMarkupTemplate : TELLAVEL.DotNetUtils.INamedObject
    {
        /// <summary>
        /// Gets the markup.
        /// </summary>
        string Markup { get; }

        /// <summary>
        /// Gets the script.
        /// </summary>
        string Script { get; }
    }

    /// <summary>
    /// Obfuscates and clarifies contents and identifiers.
    /// </summary>
    public interface IObfuscator
    {
        /// <summary>
        /// The optimize flag is passed straight through to the implementation.
        /// </summary>
        string Obfuscate(string contents, bool optimize);
        string Clarify(string obfuscatedContents);
        string ObfuscateId(string identifier, bool optimize);
        string ClarifyId(string obfuscatedIdentifier);
    }




}
