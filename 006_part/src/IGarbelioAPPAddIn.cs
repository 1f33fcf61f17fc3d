namespace AddIn
{
	/// <summary>
	/// The contract of an add-in of the suite: created by Module1.LoadAddIn, handed the host's
	/// application object, then loaded and run with the function data of the command that starts it.
	/// </summary>
	public interface IGarbelioAPPAddIn
	{
		void Load();

		void ApplicationStart(object application);

		void Execute(string function_data);
	}
}
