/*
 * Tests the truck selection scene's moves, locks and purchases, and the model view scene's wheels
 * and colours. Start cash and lock flags are seeded through the prefs file. Positions show which
 * truck is in front, with the chosen one at z -15 and the rest at z 0. The prefs dump then shows
 * what a purchase saved.
 */
using Xunit;

/// <summary>The truck selection and model view scenes.</summary>
public class SelectionTests
{
	/// <summary>
	/// The first lock flag governs Truck2, so this unlocks Truck2 only and leaves Truck3 locked.
	/// </summary>
	const string Unlocked2 = "playertruck_1locked\tstring\tno\n";

	[Fact]
	public void StartBringsTruck1ForwardStopsItsWheelsShowsCashAndHidesBoughtUnlocks()
	{
		// The wheel is read at 0.5 s, and the truck and wheel again at 1.5 s. The 2000 unlock is
		// hidden because Truck2 is already bought.
		string output = Play.Run("wait 0.5;show Truck1/FL;wait 1;show Truck1;show Truck1/FL;show cash/textCash;show btnUnlocked_2000;show btnUnlocked_3000",
			"TruckSelection", Play.Ints(("totalcash", 2500)) + Unlocked2);
		Assert.Contains("RotateObject: enabled True; rotationSpeed -50", output);
		Assert.Contains("Truck1: active True, tag Untagged, position (-10.00, 0.00, -15.00)", output);
		// Once Truck1 reaches the front, its wheel rotator is turned off.
		Assert.Contains("RotateObject: enabled False; rotationSpeed -50", output);
		Assert.Contains("text \"2500\"", output);
		Assert.Contains("btnUnlocked_2000: active False", output);
		Assert.Contains("btnUnlocked_3000: active True", output);
	}

	[Fact]
	public void ChoosingAnUnlockedTruckSwapsItForwardAndALockedOneIsIgnored()
	{
		// Truck3 is still locked, so its tap changes nothing and Truck2 stays selected.
		string output = Play.Run("wait 1.5;tap btnTruck2;wait 1.5;tap btnTruck3;wait 1.5;show Truck1;show Truck2;show Truck3;show scriptObject",
			"TruckSelection", Unlocked2);
		Assert.Contains("Truck1: active True, tag Untagged, position (-10.00, 0.00, 0.00)", output);
		Assert.Contains("Truck2: active True, tag Untagged, position (0.00, 0.00, -15.00)", output);
		Assert.Contains("Truck3: active True, tag Untagged, position (10.00, 0.00, 0.00)", output);
		Assert.Equal("Truck2", Play.Last(output, "static selectedTruck"));
	}

	[Fact]
	public void UnlockingWithEnoughCashPaysSavesAddsAmmoAndSelects()
	{
		// With 2500 cash and 50 bullets, unlocking the 2000 truck leaves 500 cash.
		string output = Play.Run("wait 0.1;tap btnUnlocked_2000;show Popup/popup_inapp/msg;tap btnOk;wait 1.5;prefs;show Truck2;show btnUnlocked_2000;show cash/textCash",
			"TruckSelection", Play.Ints(("totalcash", 2500), ("bullets", 50)));
		Assert.Contains("You are going to purchase", output);
		Assert.Equal("500", Play.Last(output, "totalcash ="));
		Assert.Equal("\"no\"", Play.Last(output, "playertruck_1locked ="));
		// The purchase adds 100 bullets to the 50 already saved, and missiles are set to 30.
		Assert.Equal("150", Play.Last(output, "bullets ="));
		Assert.Equal("30", Play.Last(output, "missiles ="));
		Assert.Contains("Truck2: active True, tag Untagged, position (0.00, 0.00, -15.00)", output);
		Assert.Contains("btnUnlocked_2000: active False", output);
		Assert.Contains("text \"500\"", output);
	}

	[Fact]
	public void UnlockingWithoutEnoughCashOnlyTellsSo()
	{
		string output = Play.Run("wait 0.1;tap btnUnlocked_3000;show Popup/popup_inapp/msg;tap btnOk;wait 1.5;prefs;show Truck3",
			"TruckSelection", Play.Ints(("totalcash", 2500)));
		// With 2500 cash the 3000 truck is refused, so no prefs change and no rockets key is
		// written.
		Assert.Contains("You don't have\\n\\nenough cash", output);
		Assert.Equal("2500", Play.Last(output, "totalcash ="));
		Assert.Equal("\"yes\"", Play.Last(output, "playertruck_2locked ="));
		Assert.DoesNotContain("rockets", output);
		Assert.Contains("Truck3: active True, tag Untagged, position (10.00, 0.00, 0.00)", output);
	}

	[Fact]
	public void CancelClosesThePopupAndFreesTheButtons()
	{
		// The open popup disables the truck buttons. Cancel moves it to x 100, hides the backdrop
		// and enables them again.
		string output = Play.Run("wait 0.1;tap btnUnlocked_2000;show btnTruck1;tap btnCancel;wait 0.5;show Popup/popup_inapp;show Popup/_transperantBg;show btnTruck1", "TruckSelection");
		Assert.Contains("Collider: enabled False", output);
		Assert.Contains("popup_inapp: active True, tag Untagged, position (100.00", output);
		Assert.Contains("Renderer: enabled False, material transperantBg", output);
		// The last collider reading, taken after cancel, must be enabled again.
		Assert.Equal("True", Play.Last(output, "Collider: enabled"));
	}

	[Fact]
	public void BackGoesToTheMenuAndGoToGamePlayWithoutTheMusic()
	{
		string back = Play.Run("wait 0.1;tap btnBack;wait 0.5", "TruckSelection");
		Assert.Contains("Scene: loading MainMenu", back);
		// Going from the menu through selection into GamePlay, the menu music object is no longer
		// there.
		string go = Play.Run("wait 0.1;tap btnPlay;wait 1;tap btnGo;wait 0.5;show bgmusic", "MainMenu");
		Assert.Contains("Scene: loading GamePlay", go);
		Assert.Contains("Nothing is named bgmusic", go);
	}

	[Fact]
	public void ModelViewTurnsTheWheelsAndRecolours()
	{
		// At 0.1 s the wheel has turned to 330 degrees. Each colour click swaps the body material,
		// and Change darkens the effect model.
		string output = Play.Run("wait 0.1;show FL;click Yellow;show body;click Red;show body;click Blue;show body;click Change;show effectmodel", "ModelView");
		Assert.Contains("rotation (0.00, 0.00, 330.00)", output);
		Assert.Contains("material Yellow RGBA(1.000, 1.000, 0.000", output);
		Assert.Contains("material Red RGBA(1.000, 0.000, 0.000", output);
		Assert.Contains("material Blue RGBA(0.000, 0.000, 1.000", output);
		Assert.Contains("material effect (Instance) RGBA(0.098, 0.098, 0.098", output);
	}
}
