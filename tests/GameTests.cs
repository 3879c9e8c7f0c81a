/*
 * Drives the game through whole frames with Engine.Step and checks positions, carried items, hit
 * points and the camera after scripted axis input. Each test builds a new scene after seeding
 * Random, so item and base placement repeat from run to run. Input comes only through
 * Input.SetAxis, and an axis keeps its value until the test changes it or Build clears the engine.
 * Engine, Input and Random are static, so the tests must run one at a time, which the assembly
 * attribute enforces.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// O estado do motor é estático
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static void Run(int frames)
	{
		for(int i = 0; i < frames; i++) Engine.Step(Scene.Step);
	}

	// Cena montada e primeiro quadro rodado; Player1 longe da base, itens afastados dele
	static Scene Started(float seconds = 120)
	{
		UnityEngine.Random.InitState(1);
		Scene scene = Scene.Build();
		scene.Manager.Seconds = seconds;
		// Positions set after the first frame override any placement made there; the items end on
		// the row y = 5 at x -8, -5, -2, 1, 4 and 7.
		Run(1);
		scene.Player1.transform.position = Vector3.zero;
		for(int i = 0; i < scene.Itens.Count; i++) scene.Itens[i].transform.position = new Vector3(3 * i - 8, 5, 0);
		return scene;
	}

	// Põe o item ao lado do jogador, aperta Fire uma vez e espera o Delay
	static void Fire(Scene scene, Collectable item = null)
	{
		if(item != null) item.transform.position = scene.Player1.transform.position + new Vector3(0.5f, 0, 0);
		Input.SetAxis("Fire1", 1);
		Run(1);
		Input.SetAxis("Fire1", 0);
		// One frame pressed and 12 released make 0.65 s, past the 0.5 s Delay, so a following Fire
		// is not still waiting.
		Run(12);
	}

	[Fact]
	public void MovingFollowsTheAxisAndAWallStopsIt()
	{
		Scene scene = Started();
		Mover mover = scene.Player1.GetComponent<Mover>();
		Animator animator = scene.Player1.transform.FindChild("sprite").GetComponent<Animator>();
		Assert.Equal("Idle", animator.lastTrigger);

		Input.SetAxis("Vertical1", -1);
		Run(1);
		Assert.True(scene.Player1.transform.position.y < 0);
		Assert.Equal(Vector3.down, mover.myDirection);
		Assert.Equal("WalkDown", animator.lastTrigger);

		// The bottom wall's inner edge is at y -6, so after 101 frames the player has stopped
		// within one step of it; x stays 0 with no horizontal input.
		Run(100);
		Assert.InRange(scene.Player1.transform.position.y, -6f, -5.9f);
		Assert.Equal(0, scene.Player1.transform.position.x);
	}

	[Fact]
	public void PickingUpTakesTheNearestItemAndDropsAtCapacity()
	{
		Scene scene = Started();
		Collector collector = scene.Player1.GetComponent<Collector>();
		Collectable near = scene.Itens[0], far = scene.Itens[1], other = scene.Itens[2];
		// Both lie within Range 1 of the player at the origin, near at 0.3 and far at 0.8.
		far.transform.position = new Vector3(0.8f, 0, 0);
		near.transform.position = new Vector3(-0.3f, 0, 0);

		Input.SetAxis("Fire1", 1);
		Run(1);
		Assert.Equal(new[] { near }, collector.Itens);
		Assert.False(near.GetComponent<SpriteRenderer>().enabled);
		Run(5);
		Assert.Equal(new[] { near }, collector.Itens);	// Delay ainda não passou

		// Fire is still held: 12 frames, 0.6 s, have passed the Delay, so the next nearest item is
		// taken.
		Run(6);
		Assert.Equal(new[] { near, far }, collector.Itens);
		Input.SetAxis("Fire1", 0);
		Input.SetAxis("Horizontal1", 1);
		Run(12);
		Assert.Equal(scene.Player1.transform.position, far.transform.position);

		Input.SetAxis("Horizontal1", 0);
		// With Capacity 2 full, the press drops the first item taken instead of picking up other.
		Fire(scene, other);
		Assert.Equal(new[] { far }, collector.Itens);
		Assert.False(near.HasParent);
		Assert.True(near.GetComponent<SpriteRenderer>().enabled);
		Assert.False(other.HasParent);

		// Nothing is left within reach, so this press only drops far.
		near.transform.position = other.transform.position = new Vector3(-5, 5, 0);
		Fire(scene);
		Assert.Empty(collector.Itens);
	}

	[Fact]
	public void DepositingLeavesOwnItemsInTheBaseAndKeepsTheOthers()
	{
		Scene scene = Started();
		Collector collector = scene.Player1.GetComponent<Collector>(), baseCollector = scene.Base1.GetComponent<Collector>();
		collector.Capacity = 3;
		baseCollector.Capacity = 1;
		Collectable own = scene.Itens[0], other = scene.Itens[1], extra = scene.Itens[2];
		Fire(scene, own);
		Fire(scene, other);
		Fire(scene, extra);

		scene.Player1.transform.position = scene.Base1.transform.position + new Vector3(1.5f, 0, 0);
		Fire(scene);
		// extra belongs to Player1 too (even index), but the base holds only one, so it is
		// dropped; other is Player2's and stays carried.
		Assert.Equal(new[] { own }, baseCollector.Itens);
		Assert.Equal(new[] { other }, collector.Itens);
		Assert.True(other.HasParent);
		Assert.False(extra.HasParent);
		Run(1);
		Assert.Equal(scene.Base1.transform.position, own.transform.position);
	}

	[Fact]
	public void RoundStartPlacesItemsApartAndBasesOnALocation()
	{
		UnityEngine.Random.InitState(2);
		Scene scene = Scene.Build();
		Run(1);
		Bounds arena = GameObject.FindGameObjectWithTag("Background").GetComponent<Collider2D>().bounds;
		foreach(Collectable c in scene.Itens)
		{
			Vector3 p = c.transform.position;
			Assert.InRange(p.x, arena.min.x, arena.max.x);
			Assert.InRange(p.y, arena.min.y, arena.max.y);
			Assert.All(scene.Itens.Where(o => o != c), o => Assert.True(Vector3.Distance(o.transform.position, p) >= scene.Manager.minItensDistance));
		}
		BaseLocation[] locations = GameObject.FindGameObjectsWithTag("BaseLocation").Select(o => o.GetComponent<BaseLocation>()).ToArray();
		Assert.Contains(scene.Base1.transform.position, locations.Select(l => l.p1Position.position));
		Assert.Contains(scene.Base2.transform.position, locations.Select(l => l.p2Position.position));
		Assert.Equal(scene.Base1.transform.position, scene.Player1.transform.position);
		Assert.Equal(scene.Base2.transform.position, scene.Player2.transform.position);
	}

	// Player1 deposita um item dos três que a base comporta; a rodada de 2 s acaba
	static Scene RoundEnded()
	{
		Scene scene = Started(2);
		Fire(scene, scene.Itens[0]);
		scene.Player1.transform.position = scene.Base1.transform.position;
		Fire(scene);
		// 1 + 13 + 13 + 20 frames make 2.35 s, past the 2 s round.
		Run(20);
		return scene;
	}

	[Fact]
	public void RoundEndTakesHitPointsByEmptyCapacityAndPlacesAnew()
	{
		Scene scene = RoundEnded();
		// Base1 had 1 of its 3 slots filled and Player1 ends at 100/3; Player2 deposited nothing
		// and ends at 0.
		Assert.Equal(100f / 3, scene.Player1.GetComponent<Entity>().HitPoints, 3);
		Assert.Equal(0, scene.Player2.GetComponent<Entity>().HitPoints);
		Assert.Empty(scene.Base1.GetComponent<Collector>().Itens);
		Assert.DoesNotContain(scene.Itens, c => c.HasParent);
		Assert.DoesNotContain(scene.Itens, c => c.transform.position.y == 5);

		Run(40);
		Assert.Equal(0, scene.Player1.GetComponent<Entity>().HitPoints);
	}

	[Fact]
	public void DeathStopsMovingAndCollecting()
	{
		Scene scene = RoundEnded();
		Assert.True(scene.Player2.GetComponent<Entity>().IsDead);
		Vector3 start = scene.Player2.transform.position;
		scene.Itens[1].transform.position = start;
		// Player1 is alive and leaves its base, which shows the input reaches the scene while
		// Player2 stays put.
		Input.SetAxis("Horizontal1", 1);
		Input.SetAxis("Horizontal2", -1);
		Input.SetAxis("Fire2", 1);
		Run(5);
		Assert.Equal(start, scene.Player2.transform.position);
		Assert.Empty(scene.Player2.GetComponent<Collector>().Itens);
		Assert.NotEqual(scene.Base1.transform.position, scene.Player1.transform.position);
	}

	[Fact]
	public void CameraClosesOnPlayer1AsHeWalks()
	{
		Scene scene = Started();
		Transform camera = scene.Camera.transform;
		Input.SetAxis("Horizontal1", 1);
		// The conversion to Vector2 drops z, so the camera's fixed z of -10 does not count.
		float before = Vector2.Distance(camera.position, scene.Player1.transform.position);
		Run(20);
		Assert.True(Vector2.Distance(camera.position, scene.Player1.transform.position) < before / 2);
		Assert.Equal(-10, camera.position.z);
	}
}
