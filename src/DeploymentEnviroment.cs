/// <summary>
/// Names the three deployment environments: Live, Staging and Development.
/// </summary>
public enum DeploymentEnviroment {
	Live,
	
	Staging,
	
	Development
}
