/*
 * Fills a ScrollGrid with 20 entries at start and again on U, and jumps to entry 5 on I.
 */
using UnityEngine;

public class UITest : MonoBehaviour
{
	public ScrollGrid sg;
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.U))
		{
			sg.SetGrid(20, setItem);
		}
		else if (Input.GetKeyDown(KeyCode.I))
		{
			sg.GotoIndex(5);
		}
	}

	void Start()
	{
		sg.SetGrid(20, setItem);
	}

	void setItem(Transform[] t, int start, int end)
	{
		for (int i = 0; i < t.Length; i++)
		{

			// Names each transform by its absolute index, the start offset plus its position in
			// the array.
			t[i].name = "item " + (start + i);
		}
	}

}
