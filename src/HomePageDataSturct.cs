/*
 * Builds a fixed yes/no graph of gift offers, stored in the static dictionary under keys 1 to 20,
 * where each node's id is one of the gift ids held in the static fields. Init creates the nodes,
 * picks random ids for the two shared nodes N_A (key 19) and N_B (key 20), and links the yes and
 * no branches of keys 1 to 18. GetNode then looks nodes up by key. RestN_B re-rolls N_B's id,
 * leaving out any gift pair with a purchased member, and RestN_A sets N_A's yes branch from which
 * first-pair gift was bought. RestN_A dereferences N_A, so Init must run before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomePageDataSturct
{
	/// <summary>
	/// Graph node: key is its dictionary key, id is the gift id it stands for, and yesNode/noNode
	/// are the next nodes; both branches stay null until SetNode or the three-argument constructor
	/// sets them.
	/// </summary>
	public class Node
	{
		public int key;

		public int id;

		public HomePageDataSturct.Node yesNode;

		public HomePageDataSturct.Node noNode;

		public Node(int id, HomePageDataSturct.Node yesNode, HomePageDataSturct.Node noNode)
		{
			this.id = id;
			this.yesNode = yesNode;
			this.noNode = noNode;
		}

		public Node(int id)
		{
			this.id = id;
		}

		/// <summary>
		/// Argument order is id first, key second, so new Node(40, 1) is gift id 40 stored at key
		/// 1.
		/// </summary>
		public Node(int id, int key)
		{
			this.id = id;
			this.key = key;
		}

		public void SetNode(HomePageDataSturct.Node yesNode, HomePageDataSturct.Node noNode)
		{
			this.yesNode = yesNode;
			this.noNode = noNode;
		}
	}

	/// <summary>
	/// Gift ids form three pairs (One, Two, Three) and three singles; RestN_B treats each pair as
	/// one choice and drops both ids once either member is purchased.
	/// </summary>
	private static int giftPairOneA = 31;

	private static int giftPairOneB = 40;

	private static int giftPairThreeA = 42;

	private static int giftPairThreeB = 41;

	private static int giftPairTwoA = 39;

	private static int giftPairTwoB = 38;

	private static int giftSingleA = 37;

	private static int giftSingleB = 36;

	private static int giftSingleC = 35;

	/// <summary>
	/// Keyed by node key; Init fills keys 1 to 18 and then the shared nodes at 19 and 20.
	/// Dictionary.Add throws on an existing key, and nothing here clears dic, so Init succeeds only
	/// on its first call.
	/// </summary>
	public static Dictionary<int, HomePageDataSturct.Node> dic = new Dictionary<int, HomePageDataSturct.Node>();

	/// <summary>
	/// Shared node at key 19, reached through the no branch of keys 3 and 4; Init leaves its own
	/// branches null and only RestN_A sets them.
	/// </summary>
	private static HomePageDataSturct.Node N_A;

	/// <summary>
	/// Shared node at key 20, the target of both branches of keys 6, 9, 10, 11, 13, 16, 17 and 18;
	/// RestN_B updates it in place so those links stay valid.
	/// </summary>
	private static HomePageDataSturct.Node N_B;

	public static void Init()
	{
		HomePageDataSturct.dic.Add(1, new HomePageDataSturct.Node(40, 1));
		HomePageDataSturct.dic.Add(2, new HomePageDataSturct.Node(31, 2));
		HomePageDataSturct.dic.Add(3, new HomePageDataSturct.Node(31, 3));
		HomePageDataSturct.dic.Add(4, new HomePageDataSturct.Node(40, 4));
		HomePageDataSturct.dic.Add(5, new HomePageDataSturct.Node(39, 5));
		HomePageDataSturct.dic.Add(6, new HomePageDataSturct.Node(37, 6));
		HomePageDataSturct.dic.Add(7, new HomePageDataSturct.Node(38, 7));
		HomePageDataSturct.dic.Add(8, new HomePageDataSturct.Node(37, 8));
		HomePageDataSturct.dic.Add(9, new HomePageDataSturct.Node(35, 9));
		HomePageDataSturct.dic.Add(10, new HomePageDataSturct.Node(36, 10));
		HomePageDataSturct.dic.Add(11, new HomePageDataSturct.Node(35, 11));
		HomePageDataSturct.dic.Add(12, new HomePageDataSturct.Node(42, 12));
		HomePageDataSturct.dic.Add(13, new HomePageDataSturct.Node(37, 13));
		HomePageDataSturct.dic.Add(14, new HomePageDataSturct.Node(41, 14));
		HomePageDataSturct.dic.Add(15, new HomePageDataSturct.Node(37, 15));
		HomePageDataSturct.dic.Add(16, new HomePageDataSturct.Node(35, 16));
		HomePageDataSturct.dic.Add(17, new HomePageDataSturct.Node(36, 17));
		HomePageDataSturct.dic.Add(18, new HomePageDataSturct.Node(35, 18));
		// Runs before N_B is added so the node exists; on the first run N_B is null and RestN_B
		// creates it with key 20.
		HomePageDataSturct.RestN_B();
		List<int> list = new List<int>
		{
			HomePageDataSturct.giftPairOneA,
			HomePageDataSturct.giftPairOneB,
			HomePageDataSturct.giftSingleA,
			HomePageDataSturct.giftSingleB,
			HomePageDataSturct.giftSingleC
		};
		// Range with int arguments excludes the upper bound, so index is 0 to 4, choosing among
		// both first-pair ids and the three singles; purchases are not checked for N_A's id.
		int index = UnityEngine.Random.Range(0, list.Count);
		HomePageDataSturct.N_A = new HomePageDataSturct.Node(list[index], 19);
		HomePageDataSturct.dic.Add(19, HomePageDataSturct.N_A);
		HomePageDataSturct.dic.Add(20, HomePageDataSturct.N_B);
		// Keys 1 and 2 have no incoming link, so they are the entry nodes. Every path through keys
		// 1 to 18 ends at N_B or at N_A; for example 1 yes → 12 yes → 13 → N_B, and 1 no → 3 no →
		// N_A.
		HomePageDataSturct.dic[1].SetNode(HomePageDataSturct.dic[12], HomePageDataSturct.dic[3]);
		HomePageDataSturct.dic[2].SetNode(HomePageDataSturct.dic[5], HomePageDataSturct.dic[4]);
		HomePageDataSturct.dic[3].SetNode(HomePageDataSturct.dic[5], HomePageDataSturct.N_A);
		HomePageDataSturct.dic[4].SetNode(HomePageDataSturct.dic[12], HomePageDataSturct.N_A);
		HomePageDataSturct.dic[5].SetNode(HomePageDataSturct.dic[6], HomePageDataSturct.dic[7]);
		HomePageDataSturct.dic[6].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[7].SetNode(HomePageDataSturct.dic[8], HomePageDataSturct.dic[9]);
		HomePageDataSturct.dic[8].SetNode(HomePageDataSturct.dic[10], HomePageDataSturct.dic[11]);
		HomePageDataSturct.dic[9].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[10].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[11].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[12].SetNode(HomePageDataSturct.dic[13], HomePageDataSturct.dic[14]);
		HomePageDataSturct.dic[13].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[14].SetNode(HomePageDataSturct.dic[15], HomePageDataSturct.dic[16]);
		HomePageDataSturct.dic[15].SetNode(HomePageDataSturct.dic[17], HomePageDataSturct.dic[18]);
		HomePageDataSturct.dic[16].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[17].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
		HomePageDataSturct.dic[18].SetNode(HomePageDataSturct.N_B, HomePageDataSturct.N_B);
	}

	/// <summary>
	/// Returns null for any key not in dic, including every key before Init has run.
	/// </summary>
	public static HomePageDataSturct.Node GetNode(int nodeKey)
	{
		if (HomePageDataSturct.dic.ContainsKey(nodeKey))
		{
			return HomePageDataSturct.dic[nodeKey];
		}
		return null;
	}

	/// <summary>
	/// Sets N_A's yes branch to key 5 if giftPairOneA was purchased, else to key 12 if giftPairOneB
	/// was, and clears the no branch in both cases. If neither was purchased, N_A keeps its current
	/// branches. If A was purchased, B is not checked.
	/// </summary>
	public static void RestN_A()
	{
		List<int> purchasedIDs = HomepageGiftDataModule.GetPurchasedIDs();
		if (purchasedIDs.Contains(HomePageDataSturct.giftPairOneA))
		{
			HomePageDataSturct.N_A.SetNode(HomePageDataSturct.dic[5], null);
		}
		else if (purchasedIDs.Contains(HomePageDataSturct.giftPairOneB))
		{
			HomePageDataSturct.N_A.SetNode(HomePageDataSturct.dic[12], null);
		}
	}

	/// <summary>
	/// Picks a new id for N_B from the nine gift ids minus each pair with a purchased member. The
	/// three singles are never removed, so the list keeps 3 to 9 entries and Range never gets an
	/// empty span. Example: if giftPairTwoB (38) was purchased, 39 and 38 are removed, leaving
	/// seven ids and an index of 0 to 6.
	/// </summary>
	public static void RestN_B()
	{
		List<int> purchasedIDs = HomepageGiftDataModule.GetPurchasedIDs();
		List<int> list = new List<int>
		{
			HomePageDataSturct.giftPairOneA,
			HomePageDataSturct.giftPairOneB,
			HomePageDataSturct.giftPairThreeA,
			HomePageDataSturct.giftPairThreeB,
			HomePageDataSturct.giftPairTwoA,
			HomePageDataSturct.giftPairTwoB,
			HomePageDataSturct.giftSingleA,
			HomePageDataSturct.giftSingleB,
			HomePageDataSturct.giftSingleC
		};
		if (purchasedIDs.Contains(HomePageDataSturct.giftPairOneA) || purchasedIDs.Contains(HomePageDataSturct.giftPairOneB))
		{
			list.Remove(HomePageDataSturct.giftPairOneA);
			list.Remove(HomePageDataSturct.giftPairOneB);
		}
		if (purchasedIDs.Contains(HomePageDataSturct.giftPairTwoA) || purchasedIDs.Contains(HomePageDataSturct.giftPairTwoB))
		{
			list.Remove(HomePageDataSturct.giftPairTwoA);
			list.Remove(HomePageDataSturct.giftPairTwoB);
		}
		if (purchasedIDs.Contains(HomePageDataSturct.giftPairThreeA) || purchasedIDs.Contains(HomePageDataSturct.giftPairThreeB))
		{
			list.Remove(HomePageDataSturct.giftPairThreeA);
			list.Remove(HomePageDataSturct.giftPairThreeB);
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		if (HomePageDataSturct.N_B == null)
		{
			HomePageDataSturct.N_B = new HomePageDataSturct.Node(list[index], 20);
		}
		else
		{
			// Later calls change only the id, so the references Init stored in other nodes'
			// branches still point at this same object.
			HomePageDataSturct.N_B.id = list[index];
		}
	}
}
