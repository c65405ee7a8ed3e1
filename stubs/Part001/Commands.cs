// Stand-in for the outside command plumbing (DevExpress.Utils.Commands): a command's UI state
// and a base command that runs only when its updated state is enabled.
namespace DevExpress.Utils.Commands {
	public interface ICommandUIState {
		bool Enabled { get; set; }
		bool Visible { get; set; }
		bool Checked { get; set; }
	}
	public interface IValueBasedCommandUIState<T> : ICommandUIState {
		T Value { get; set; }
	}
	public class DefaultCommandUIState : ICommandUIState {
		public DefaultCommandUIState() {
			Enabled = true;
			Visible = true;
		}
		public bool Enabled { get; set; }
		public bool Visible { get; set; }
		public bool Checked { get; set; }
	}
	public class DefaultValueBasedCommandUIState<T> : DefaultCommandUIState, IValueBasedCommandUIState<T> {
		public T Value { get; set; }
	}
	public abstract class Command {
		public virtual ICommandUIState CreateDefaultCommandUIState() {
			return new DefaultCommandUIState();
		}
		public virtual void UpdateUIState(ICommandUIState state) {
			UpdateUIStateCore(state);
		}
		protected abstract void UpdateUIStateCore(ICommandUIState state);
		public virtual bool CanExecute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			return state.Enabled;
		}
		public virtual void Execute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if(state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// The state carries the value of a value-based command; it runs only when enabled.
		/// </summary>
		public virtual void Execute(ICommandUIState state) {
			if(CanExecute())
				ForceExecute(state);
		}
		public abstract void ForceExecute(ICommandUIState state);
	}
}
