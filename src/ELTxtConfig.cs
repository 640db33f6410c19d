using UnityEngine;

/// <summary>
/// A config read from a text file (".txt"). Trailing line ends are removed, so splitting config on
/// '\n' gives no empty last line.
/// </summary>
public class ELTxtConfig<T> : ELSingleton<T> where T : MonoBehaviour
{
	protected string config;

	private MonoBehaviour invokeTarget;
	private string invokeMethod;

	public void LoadSettings(MonoBehaviour invokeTarget, string invokeMethod, string name, string url)
	{
		this.invokeTarget = invokeTarget;
		this.invokeMethod = invokeMethod;

		ELConfigLoader.Load(this, name, ".txt", url, ParseSettings);
	}

	private void ParseSettings(string text)
	{
		config = text.TrimEnd('\r', '\n');
		LoadSettingsCompleted();
	}

	/// <summary>
	/// Notifies the caller on a later frame: DictionarySettings calls this before it builds its
	/// dictionaries.
	/// </summary>
	public virtual void LoadSettingsCompleted()
	{
		invokeTarget.Invoke(invokeMethod, 0f);
	}
}
