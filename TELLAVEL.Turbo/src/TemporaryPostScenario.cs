/*
 * Post scenario that registers itself with the current TPage when constructed; one built from
 * another scenario reports that scenario's UniqueID instead of its own.
 */
namespace TELLAVEL.Turbo {
public class TemporaryPostScenario : Controls.PostScenario {
   private string _sourceUniqueId;
   public TemporaryPostScenario() {
      TPage.Current.AddScenario(this);
   }

   public TemporaryPostScenario(Controls.PostScenario source) : base(source) {
      _sourceUniqueId = source.UniqueID;
      TPage.Current.AddScenario(this);
   }

   public override string UniqueID {
      get { return _sourceUniqueId != null ? _sourceUniqueId : base.UniqueID; }
   }
}
}
