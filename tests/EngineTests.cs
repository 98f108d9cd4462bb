using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine running the game's own scripts: messages, Invoke, Destroy, OnGUI, Instantiate through the pool, Time.
[Collection("Engine")]
public class EngineTests
{
	/// <summary>
	/// Reads a public or private instance field by name; a missing name makes GetField return null,
	/// and the test then fails with a NullReferenceException.
	/// </summary>
	static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	[Fact]
	public void FloatingTextRisesAndIsDestroyedAfterOneAndAHalfSeconds()
	{
		Engine.Clear();
		var text = new GameObject("3DText").AddComponent<TextController>();

		// After one Step, running 1.0 s and then 0.44 s leaves the text alive, and 0.1 s more
		// (1.54 s in all) removes it, pinning the lifetime near 1.5 s.
		text.SetDestory(true);
		Engine.Step();
		Engine.Run(1.0f);

		Assert.True(text.gameObject != null);
		Assert.InRange(text.transform.position.y, 1.2f, 1.8f);

		Engine.Run(0.44f);
		Assert.True(text.gameObject != null);
		Engine.Run(0.1f);
		Assert.True(text.gameObject == null);
		Assert.Null(GameObject.Find("3DText"));
	}

	[Fact]
	public void FadingFadesInThenStops()
	{
		Engine.Clear();
		var fading = new GameObject("GameManager").AddComponent<Fading>();
		fading.fadeOutTexture = new Texture2D(4, 4);

		Engine.Run(0.2f);
		Assert.InRange(GUI.color.a, 0.6f, 0.7f);
		Assert.True((bool)Field(fading, "b_Fading"));

		Engine.Run(0.5f);
		Assert.Equal(0f, GUI.color.a);
		Assert.False((bool)Field(fading, "b_Fading"));
	}

	[Fact]
	public void FloorNumberDigitsAreSpawnedUnderTheFloorAndGoBackToThePool()
	{
		Engine.Clear();
		Engine.BeginLoad();
		var manager = new GameObject("FloorNumberManager").AddComponent<FloorNumberManager>();
		manager.transform.parent = new GameObject("MapPoolManager").transform;
		for (int d = 0; d < 10; d++)
		{
			var digit = new GameObject("Number" + d);
			digit.AddComponent<FloorNumberController>();
			// Each digit becomes a template, so spawned digits are named "NumberN(Clone)" and no
			// object named "Number2" is found.
			Engine.MakePrefab(digit);
			typeof(FloorNumberManager).GetField("number_" + d).SetValue(manager, digit.transform);
		}
		var floorNumPos = new GameObject("FloorNumPos");
		var parentArray = floorNumPos.AddComponent<FloorParentArray>();
		Engine.EndLoad();

		manager.CreateFloorNum(_ConstData.FLOOR_NUM_2, new Vector3(1, 2, 3), floorNumPos);
		manager.CreateFloorNum(_ConstData.FLOOR_NUM_7, new Vector3(2, 2, 3), floorNumPos);

		Assert.Equal(2, floorNumPos.transform.childCount);
		Transform two = floorNumPos.transform.GetChild(0);
		Assert.Equal("Number2(Clone)", two.name);
		Assert.Equal("Number7(Clone)", floorNumPos.transform.GetChild(1).name);
		Assert.Equal(new Vector3(1, 2, 3), two.position);
		Assert.Equal(270f, two.localEulerAngles.x, 1);
		var numbers = (FloorNumberController[])Field(parentArray, "arrayFloorNumbers");
		Assert.Same(two.GetComponent<FloorNumberController>(), numbers[0]);
		Assert.Same(manager, Field(numbers[0], "g_FloorNumberManagerScript"));
		Assert.Null(GameObject.Find("Number2"));

		// Digits go back to the pool rather than being destroyed: they are deactivated and placed
		// back under the manager.
		parentArray.NumberRemoveAll();

		Assert.Equal(0, floorNumPos.transform.childCount);
		Assert.False(two.gameObject.activeSelf);
		Assert.Same(manager.transform, two.parent);
	}

	[Fact]
	public void ItemTurnsAHundredDegreesPerScaledSecond()
	{
		Engine.Clear();
		var item = new GameObject("Key").AddComponent<ItemSelfRotate>();

		// At 100° per second, 0.5 s gives 50°; with timeScale at 0 another 0.5 s adds nothing, and
		// 0.2 s back at scale 1 makes 70°.
		Engine.Run(0.5f);
		Assert.Equal(50f, item.transform.eulerAngles.y, 1);

		Time.timeScale = 0f;
		Engine.Run(0.5f);
		Assert.Equal(50f, item.transform.eulerAngles.y, 1);

		Time.timeScale = 1f;
		Engine.Run(0.2f);
		Assert.Equal(70f, item.transform.eulerAngles.y, 1);
	}
}
