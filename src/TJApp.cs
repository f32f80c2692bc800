/*
 * Quits through an IQuit component on TJDK.GO when one exists, otherwise through
 * TJTools.Instance.QuitGame.
 */
using VELMENEX.DevKit;
using BelviNia.EvviTec.Tools;

public static class TJApp
{
	public interface IQuit
	{
		void Quit();
	}

	public static string channel => VELMENEX.DevKit.APP.Manager.instance.channel;

	public static void Quit()
	{
		IQuit component = TJDK.GO.GetComponent<IQuit>();
		if (component != null)
		{
			component.Quit();
		}
		else
		{
			TJTools.Instance.QuitGame();
		}
	}
}
