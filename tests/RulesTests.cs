/*
 * Tests GameObjectPool and ObserverCollider on plain objects built in the test. Each item has one
 * child, so the checks can tell whether a spawn or destroy reached the children. The pool tests
 * show that spawns look for the first inactive item from the start of the array, that they return
 * null when none is free, and that deactivating an item returns it to the pool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of the game's own pool and touch classes, on objects made here.</summary>
public class RulesTests
{
	static GameObject[] Items(int count)
	{
		// Every item gets one child so tests can check whether spawn and destroy reach the
		// children.
		return Enumerable.Range(0, count).Select(i =>
		{
			GameObject item = new GameObject("item" + i);
			new GameObject("child").transform.SetParent(item.transform);
			return item;
		}).ToArray();
	}

	[Fact]
	public void PoolHandsOutFreeObjectsPlacedAndTakesThemBackWhenDeactivated()
	{
		GameObject[] items = Items(3);
		// With true, the pool deactivates all items and their children at construction.
		GameObjectPool pool = new GameObjectPool(items, true);
		Assert.All(items, i => Assert.False(i.active || i.transform.GetChild(0).gameObject.activeSelf));
		// Passing false activates only the item and leaves its child inactive.
		GameObject first = pool.Spawn(new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0), false);
		Assert.Same(items[0], first);
		Assert.True(first.active);
		Assert.False(first.transform.GetChild(0).gameObject.active);
		Assert.Equal("(1.00, 2.00, 3.00)", first.transform.position.ToString());
		Assert.Equal(90, first.transform.eulerAngles.y, 3);
		GameObject second = pool.Spawn(Vector3.zero, Quaternion.identity, true);
		Assert.Same(items[1], second);
		Assert.True(second.transform.GetChild(0).gameObject.active);
		Assert.Same(items[2], pool.SpawnRandom(Vector3.zero, Quaternion.identity));
		// All three items are in use, so both spawn calls return null.
		Assert.Null(pool.Spawn(Vector3.zero, Quaternion.identity, true));
		Assert.Null(pool.SpawnRandom(Vector3.zero, Quaternion.identity));
		// Destroy deactivates the child as well.
		pool.Destroy(second);
		Assert.False(second.transform.GetChild(0).gameObject.activeSelf);
		items[0].SetActiveRecursively(false);
		// Deactivating item 0 from outside frees it again. The search starts at index 0, so it is
		// chosen before the freed item 1.
		Assert.Same(items[0], pool.Spawn(Vector3.zero, Quaternion.identity, true));
	}

	[Fact]
	public void PoolSpawnRandomPicksAmongTheFreeOnes()
	{
		GameObject[] items = Items(4);
		GameObjectPool pool = new GameObjectPool(items, true);
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// Destroying after each random spawn keeps all four free. Across 200 picks, each of the
		// four is expected to come up.
		for (int i = 0; i < 200; i++)
		{
			GameObject picked = pool.SpawnRandom(Vector3.zero, Quaternion.identity);
			Assert.True(picked.transform.GetChild(0).gameObject.active);
			seen.Add(picked);
			pool.Destroy(picked);
		}
		Assert.Equal(4, seen.Count);
		// With false, the item stays active, so the pool never finds it free.
		GameObjectPool kept = new GameObjectPool(Items(1), false);
		Assert.Null(kept.Spawn(Vector3.zero, Quaternion.identity, true));
	}

	[Fact]
	public void ObserverColliderRaisesTouchDownAndUpWithItsCollider()
	{
		GameObject button = new GameObject("btnTest");
		Collider collider = button.AddComponent<Collider>();
		ObserverCollider observer = button.AddComponent<ObserverCollider>();
		List<string> heard = new List<string>();
		observer.TouchDown += source => heard.Add("down " + source.TouchCollider.name + (source.TouchCollider == collider));
		observer.TouchUp += source => heard.Add("up " + source.TouchCollider.name);
		// Calls the mouse handlers directly, and each raises its event with the object's own
		// collider.
		Engine.Call(observer, "OnMouseDown");
		Engine.Call(observer, "OnMouseUp");
		Assert.Equal(new[] { "down btnTestTrue", "up btnTest" }, heard);
	}
}
