/*
 * Base pause filter: the controller asks ShouldFilterThisObject for each GameObject, then
 * FilterBehaviour for each of its components; both accept everything by default.
 */
using UnityEngine;
using WelnoVan;

public class PauseCustomFilter : MonoBehaviour {

	public virtual bool ShouldFilterThisObject(GameObject gameObj, PauseController pause_controller, UnityEngine.Object object_data)
	{
		return true;
	}

	public virtual bool FilterBehaviour(Component component, PauseController pause_controller, UnityEngine.Object object_data)
	{
		return true;
	}
}
