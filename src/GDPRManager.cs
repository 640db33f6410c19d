/*
 * Decides whether to show the consent pop-up and records that it was dismissed. GDPRAction shows
 * it once per install when the device region matches an entry in eu, ignoring case, or in any
 * non-Live deployment, and returns true when it does. GDPRConsume sets the in-memory and saved
 * flags that stop it from appearing again.
 */
using UnityEngine;

public class GDPRManager : ELSingleton<GDPRManager>
{
    public bool displayed; 

    static string[] eu = {"AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "GB", "IS", "LI", "NO", "CH"};

    public bool GDPRAction()
    {
        string region = PreciseLocale.GetRegion();
		if(!displayed && PlayerPrefs.GetInt("GDPRDisplayed") == 0)
        {
			for (int i = 0 ; i < eu.Length ; ++i)
			{
				if (string.Equals(region, eu[i], System.StringComparison.OrdinalIgnoreCase))
				{
					ELSingleton<GDPRPopUp>.Instance.ShowPopUp(0);
					return true;
				}
			}
		  if(ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment != DeploymentEnviroment.Live) {
              ELSingleton<GDPRPopUp>.Instance.ShowPopUp(0);
              return true;
          }
        }
		return false;
    }

    public void GDPRConsume()
    {
        displayed = true;
        PlayerPrefs.SetInt("GDPRDisplayed", 1);
		ELSingleton<ApplicationSettings>.Instance.Save(false);
    }
}
