using System.Configuration;

namespace TELLAVEL.Turbo.Config
{
	/// <summary>
	/// Implements <see cref="TurboSection"/> 'pages' tag.
	/// </summary>
	public class PagesSection : ConfigurationSection
	{

		/// <summary>
		/// The two combine properties are registered as bool? with a null default, as their
		/// accessors read them, so an unset attribute comes back as null (a bool would give false).
		/// </summary>
		private static readonly ConfigurationProperty  _propCombineScripts          = new ConfigurationProperty("combineScripts",          typeof(bool?), null);
		private static readonly ConfigurationProperty  _propCombineStyles           = new ConfigurationProperty("combineStyles",           typeof(bool?), null);
		/// <summary>
		/// Nullable settings keep "not set" apart from false, so a null can leave the choice to
		/// whatever reads the section.
		/// </summary>
		private static readonly ConfigurationProperty  _propOptimizeScripts         = new ConfigurationProperty("optimizeScripts",         typeof(bool?), null);
		private static readonly ConfigurationProperty  _propOptimizeStyles          = new ConfigurationProperty("optimizeStyles",          typeof(bool?), null);
		/// <summary>
		/// The two serve-as-resources settings are plain bool and default to false, so their
		/// accessors never see null.
		/// </summary>
		private static readonly ConfigurationProperty  _propServeScriptsAsResources  = new ConfigurationProperty("serveScriptsAsResources",  typeof(bool), false);
		private static readonly ConfigurationProperty  _propServeStylesAsResources  = new ConfigurationProperty("serveStylesAsResources",  typeof(bool), false);
		private static readonly ConfigurationProperty  _propOptimizeIDs             = new ConfigurationProperty("optimizeIDs",             typeof(bool?), null);

		/// <summary>
		/// Constructor.
		/// </summary>
		public PagesSection()
		{
		}

		/// <summary>
		/// Gets/Sets whether to combine included scripts.
		/// </summary>
		[ConfigurationProperty("combineScripts", DefaultValue=null)]
		public bool? CombineScripts
		{
			// The cast to bool? yields null when the attribute is absent and no default value was
			// stored.
			get {return (bool?)base[_propCombineScripts];}
			set {base[_propCombineScripts] = value;}
		}

		/// <summary>
		/// Gets/Sets whether to combine included styles.
		/// </summary>
		[ConfigurationProperty("combineStyles", DefaultValue=null)]
		public bool? CombineStyles
		{
			get {return (bool?)base[_propCombineStyles];}
			set {base[_propCombineStyles] = value;}
		}

		/// <summary>
		/// Gets/Sets whether to optimize scripts.
		/// </summary>
		[ConfigurationProperty("optimizeScripts", DefaultValue=null)]
		public bool? OptimizeScripts
		{
			get {return (bool?)base[_propOptimizeScripts];}
			set {base[_propOptimizeScripts] = value;}
		}

		/// <summary>
		/// Gets/Sets whether to optimize styles.
		/// </summary>
		[ConfigurationProperty("optimizeStyles", DefaultValue=null)]
		public bool? OptimizeStyles
		{
			get {return (bool?)base[_propOptimizeStyles];}
			set {base[_propOptimizeStyles] = value;}
		}

		/// <summary>
		/// Gets/Sets whether to serve scripts as resources (when authoring).
		/// </summary>
		[ConfigurationProperty("serveScriptsAsResources", DefaultValue=false)]
		public bool ServeScriptsAsResources
		{
			// This cast is safe only because the property always carries a bool default; a null
			// here would throw.
			get {return (bool)base[_propServeScriptsAsResources];}
			set {base[_propServeScriptsAsResources] = value;}
		}

		/// <summary>
		/// Gets/Sets whether to serve styles as resources (when authoring).
		/// </summary>
		[ConfigurationProperty("serveStylesAsResources", DefaultValue=false)]
		public bool ServeStylesAsResources
		{
			get {return (bool)base[_propServeStylesAsResources];}
			set {base[_propServeStylesAsResources] = value;}
		}

		/// <summary>
		/// Gets/Sets whether IDs are optimized.
		/// </summary>
		[ConfigurationProperty("optimizeIDs", DefaultValue=null)]
		public bool? OptimizeIDs
		{
			// A null result means optimizeIDs was not given in configuration.
			get {return (bool?)base[_propOptimizeIDs];}
			set {base[_propOptimizeIDs] = value;}
		}
	}
}
