/*
 * Each frame, when the sibling UIGrid is sorted and a UICenterOnChild is present, tweens the child
 * that the centering component reports up to scaleP over half a second and every other child back
 * to scale one. onCenter is raised only when the centred child changes, not on every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICenterScale : MonoBehaviour
{

	public UICenterOnChild.OnCenterCallback onCenter ;
	UIGrid grid;
	UICenterOnChild centerOnChild;

	/// <summary>
	/// The default enlarges the centred child by half in X and Y and leaves Z unchanged.
	/// </summary>
	public Vector3 scaleP = new Vector3(1.5f,1.5f,1);

	float time = 0.5f;

	GameObject centerObj;

	void Start ()
	{
		grid = GetComponent <UIGrid>();
		centerOnChild = GetComponent<UICenterOnChild>();
	}

	void Update ()
	{
		// A grid with sorting set to None is left untouched.
		if (grid != null && grid.sorting != UIGrid.Sorting.None && centerOnChild)
		{
			List<Transform> childList = grid.GetChildList();
			int len = childList.Count;

			Transform centerTransform = centerOnChild.GetCenterObjOnDraging();
			for(int i=0;i<len;++i)
			{
				if (childList[i] != centerTransform)
				{
					if(childList[i].localScale != Vector3.one)
						iTween.ScaleTo(childList[i].gameObject,Vector3.one,time);
				}
				else
				{
					if (childList[i].localScale != scaleP)
						iTween.ScaleTo(childList[i].gameObject,scaleP,time);

					if (centerObj != childList[i].gameObject)
					{
						centerObj = childList[i].gameObject;
						if(onCenter != null)
						{
							onCenter(centerObj);
						}
					}
				}
			}
		}
	}

}
