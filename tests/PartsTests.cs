/*
 * Builds bare scenes by hand with Scenes.Make and drives scripts that need only a few objects: two
 * parking variants through one shared rig, the lever, the swap of two machines, a timed message
 * and a helper that flips objects. Rig hands back the objects each test reads after Engine.Frame
 * or Engine.Seconds moves time on.
 */
using UnityEngine;
using Xunit;

/// <summary>The scripts that no scene of the example holds, each on the fewest objects it needs.</summary>
public class PartsTests
{
	/// <summary>A parking script on a machine beside a spot with a "Park" box under it, a mid body holding two hidden loads, and a pile.</summary>
	static (GameObject car, GameObject body, GameObject[] piles, GameObject[] loads) Rig<T>() where T : MonoBehaviour
	{
		Game.Empty();
		// The machine starts 1 unit off the spot on every axis, the same offset Game.Park uses.
		GameObject spot = Scenes.Make("Spot", null, 0, 0, 10), car = Scenes.Make("Machine", null, 1, 1, 11), body = Scenes.Make("MidBody", car);
		// The Park box is 4 by 0.2 by 4, so its half width of 2 reaches past that 1-unit offset.
		Scenes.Make("Park", spot, 0, -0.5f, 0, true).GetComponent<BoxCollider>().size = new Vector3(4, 0.2f, 4);
		car.AddComponent<Rigidbody>();
		// The clip lasts 6 s, so half of it ends at 3 s; the waits of 1.1 s and then 2 s below
		// land just past that.
		AnimationClip clip = new AnimationClip { name = "Scoop", length = 6 };
		car.AddComponent<Animation>().AddClip(clip, clip.name);
		GameObject[] loads = { Scenes.Make("Load0", body), Scenes.Make("Load1", body) }, piles = { Scenes.Make("Pile") };
		foreach (GameObject load in loads) load.SetActive(false);
		// dynamic lets the one rig fill Parking and Parking2 alike by field name, and any mismatch
		// shows up only when the test runs.
		dynamic park = car.AddComponent<T>();
		park.parkingRef = spot;
		park.excMidBody = body;
		park.excAnimation = clip;
		park.excMoveObject = piles;
		park.excMouthObject = loads;
		return (car, body, piles, loads);
	}

	[Fact]
	public void Single_load_parking_snaps_swings_shows_the_load_and_drops_it_at_half_clip()
	{
		var rig = Rig<Parking>();
		Engine.Frame();
		// After one frame the machine's x equals the spot's 0 and Scoop is playing.
		Assert.Equal(0, rig.car.transform.position.x);
		Assert.True(rig.car.animation.IsPlaying("Scoop"));
		Engine.Seconds(1.1f);
		Assert.True(rig.loads[0].activeSelf);
		Assert.False(rig.piles[0].activeSelf);
		Engine.Seconds(2);
		Assert.Null(rig.loads[0].transform.parent);
		Assert.NotNull(rig.loads[0].GetComponent<Rigidbody>());
		float swung = rig.body.transform.localRotation.eulerAngles.y;
		Assert.NotEqual(0, swung);
		// A Return press after the drop swings the mid body again.
		Input.keysDown.Add(KeyCode.Return);
		Engine.Frame(2);
		Assert.NotEqual(swung, rig.body.transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void Multi_load_parking_moves_the_indexed_load_into_the_bucket_and_shrinks_the_pile()
	{
		var rig = Rig<Parking2>();
		Engine.Frame();
		Assert.Equal(0, rig.car.transform.position.x);
		Engine.Seconds(1.1f);
		Assert.True(rig.loads[0].activeSelf);
		// The pile's y scale drops by 0.8, from 1 to 0.2, as the load moves into the bucket.
		Assert.Equal(1 - 0.8f, rig.piles[0].transform.localScale.y, 3);
		Engine.Seconds(2);
		Assert.Null(rig.loads[0].transform.parent);
	}

	[Fact]
	public void Lever_taps_play_the_clip_flip_the_sprite_back_and_grow_the_pile_from_the_second_until_the_target()
	{
		Game.Empty();
		// The JoyStick sits 10 units in front of a camera tagged controlCamera, and the clip lasts
		// 1 s, so each 1.1 s wait finishes a tap.
		GameObject view = Scenes.Make("Camera"), joyStick = Scenes.Make("JoyStick", view, 0, 0, 10, true), machine = Scenes.Make("Machine");
		view.tag = "controlCamera";
		view.AddComponent<Camera>();
		machine.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "Take 001");
		AnimationControls lever = machine.AddComponent<AnimationControls>();
		lever.joyStick = joyStick;
		lever.joyForward = new Sprite();
		lever.joyReverse = new Sprite();
		joyStick.AddComponent<SpriteRenderer>().sprite = lever.joyForward;
		// With a target of 3 picks, the first tap shows Refill and leaves the ice at scale 1, the
		// second grows it to 1.5, and taps three and four leave it at 1.5 with Refill hidden.
		lever.howManyTimesPick = 3;
		lever.fillAgainTextMesh = Scenes.Make("Refill");
		lever.fillAgainTextMesh.SetActive(false);
		lever.iceOnSide = Scenes.Make("Ice");
		Scenes.Click("JoyStick");
		Assert.Same(lever.joyReverse, joyStick.GetComponent<SpriteRenderer>().sprite);
		Assert.True(machine.animation.IsPlaying("Take 001"));
		Engine.Seconds(1.1f);
		Assert.Same(lever.joyForward, joyStick.GetComponent<SpriteRenderer>().sprite);
		Assert.True(lever.fillAgainTextMesh.activeSelf);
		Assert.Equal(1, lever.iceOnSide.transform.localScale.y);
		Scenes.Click("JoyStick");
		Engine.Seconds(1.1f);
		Assert.Equal(1.5f, lever.iceOnSide.transform.localScale.y);
		for (int tap = 3; tap <= 4; tap++)
		{
			Scenes.Click("JoyStick");
			Engine.Seconds(1.1f);
			Assert.False(lever.fillAgainTextMesh.activeSelf);
			Assert.Equal(1.5f, lever.iceOnSide.transform.localScale.y);
		}
	}

	[Fact]
	public void Return_sends_the_two_machines_toward_each_others_targets()
	{
		Game.Empty();
		ExcavatorSelection swap = Scenes.Make("Selection").AddComponent<ExcavatorSelection>();
		swap.exc1 = Scenes.Make("Left");
		swap.exc2 = Scenes.Make("Right", null, 10);
		swap.target1 = Scenes.Make("LeftTarget");
		swap.target2 = Scenes.Make("RightTarget", null, 10);
		Engine.Frame();
		Assert.Equal(0, swap.exc1.transform.position.x);
		Input.keysDown.Add(KeyCode.Return);
		// Each target lies on the other machine's side; after 31 frames exc1 has moved 4 toward x
		// 10 and exc2 has moved 3 toward x 0.
		Engine.Frame(31);
		Assert.Equal(4, swap.exc1.transform.position.x, 3);
		Assert.Equal(7, swap.exc2.transform.position.x, 3);
	}

	[Fact]
	public void A_timed_message_turns_red_and_hides_three_seconds_later()
	{
		Game.Empty();
		GameObject text = Scenes.Make("Message");
		text.AddComponent<TextMesh>();
		text.AddComponent<DeactiveTimer>();
		// The first frame turns the text red; it is still shown at 2.9 s and hidden by 3.1 s.
		Engine.Frame();
		Assert.Equal(Color.red, text.GetComponent<TextMesh>().color);
		Engine.Seconds(2.9f);
		Assert.True(text.activeSelf);
		Engine.Seconds(0.2f);
		Assert.False(text.activeSelf);
	}

	[Fact]
	public void ActiveDeactiveAll_flips_each_object()
	{
		Game.Empty();
		GameObject shown = Scenes.Make("Shown"), hidden = Scenes.Make("Hidden");
		hidden.SetActive(false);
		// Each object's active state is inverted: the shown one hides and the hidden one shows.
		Scenes.Make("Helper").AddComponent<HelperScripts>().ActiveDeactiveAll(new[] { shown, hidden });
		Assert.False(shown.activeSelf);
		Assert.True(hidden.activeSelf);
	}
}
