using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{
	public static GameManager Data;

	public GameObject Player1;
	public GameObject Base1;
	public GameObject Player2;
	public GameObject Base2;

	public List<Collectable> Collectables;
	public List<BaseLocation> BaseLocations;

	// Valor de tempo 
	public float Seconds = 2 * 60;
	// impedir que coletaveis fiquem muito próximos um do outro
	public float minItensDistance = 5f;

	// Tempo atual
	protected float _seconds = 0;


	void Awake() 
	{
		// A second instance skips setup but still starts its own timer in Start.
		if(Data != null) return;
		
		// Lists must be gathered before randomizing, since each Randomize step reads them.
		UpdateCollectables();
		RandomizeCollectables();
		UpdateBaseLocations();
		RandomizeBaseLocations();

		// Set last, so Collector reads GameManager.Data only after collectables are listed.
		Data = this;
	}

	void Start () 
	{
		Recount();
	}

	void Recount(){
		_seconds = Seconds;
		StartCoroutine("CountTime");
	}

	// Executado quando o tempo acaba
	void FinalTime() {
		// Damage grows with empty base slots: 2 of 5 stored gives 1 - 0.4, so 60 of 100 HP. A zero
		// Capacity makes the fraction infinite or NaN.
		Player1.GetComponent<Entity>().ApplyHitPointsPercentage(1f - ((float)Base1.GetComponent<Collector>().Itens.Count / Base1.GetComponent<Collector>().Capacity));
		Player2.GetComponent<Entity>().ApplyHitPointsPercentage(1f - ((float)Base2.GetComponent<Collector>().Itens.Count / Base2.GetComponent<Collector>().Capacity));

		// Animação de reset
		AnimationFinalTime();

		// Reset de coletores
		Player1.GetComponent<Player>().ResetCollector();
		Player2.GetComponent<Player>().ResetCollector();

		// Reatualiza itens e bases
		UpdateCollectables();
		// Collectors are cleared first; randomizing then detaches every item from its parent.
		RandomizeCollectables();
		UpdateBaseLocations();
		RandomizeBaseLocations();

		// Recomeça o jogo
		Recount();
	}

	void AnimationFinalTime() 
	{

	}

	// Update is called once per frame
	void Update () 
	{
	}
		
	/// <summary>
	/// FinalTime calls Recount, which restarts this coroutine, so rounds repeat.
	/// </summary>
	IEnumerator CountTime()
	{
		while(_seconds > 0) 
		{
			yield return new WaitForSeconds(1);
			// A fractional Seconds rounds up: 90.5 runs 91 ticks.
			_seconds--;
		}
		FinalTime();
	}

	protected void UpdateCollectables()
	{
		GameObject[] Gob = GameObject.FindGameObjectsWithTag("collectable");
		Collectables = new List<Collectable>();
		// Every tagged object needs a Collectable, otherwise a null enters the list.
		foreach(GameObject gob in Gob) Collectables.Add(gob.GetComponent<Collectable>());
	}

	protected void RandomizeCollectables()
	{
		// Guarda posições que ja foram atribuidas, evitando que fiquem iguais
		List<Vector3> comparation = new List<Vector3>();

		// Items spawn inside the bounds of the Background collider.
		Collider2D r = GameObject.FindGameObjectWithTag("Background").GetComponent<Collider2D>();

		foreach(Collectable c in Collectables)
		{
			int maxAttempts = 100;
			int atts = 0;
			
			float x, y;
			Vector3 desired;
			
			// Performa enquanto há comparação de distancia dos itens 
			while(true) 
			{
				// Reset pai
				Debug.Log(atts);
				// Detaching makes the item visible and stops it following a collector.
				c.Parent = null;

				x = UnityEngine.Random.Range(r.bounds.min.x, r.bounds.max.x);
				y = UnityEngine.Random.Range(r.bounds.min.y, r.bounds.max.y);
				desired = new Vector3(x, y, 0);

				// After 101 failed tries the last candidate is kept even if too close. Only x and
				// y are randomized; z is kept.
				bool hasClosePositioned = false;
				foreach(Vector3 comp in comparation ) {
					// Verifica se este item vai estar muito próximo dos outros
					if(Vector3.Distance(comp, desired ) < minItensDistance) {
						hasClosePositioned = true;
						break; // se há um item muito próximo desiste da randomização, e redefine uma nova
					}
				}

				// posição válida
				if(!hasClosePositioned) break;

				// Limite e contagem de tentativas
				if(atts++ >= maxAttempts) break;
			}
			// Atualiza posição do item atual
			c.transform.position = new Vector3( x, y, c.transform.position.z );
			comparation.Add(desired);
		}
	}

	protected void UpdateBaseLocations()
	{
		GameObject[] Gob = GameObject.FindGameObjectsWithTag("BaseLocation");
		BaseLocations = new List<BaseLocation>();
		foreach(GameObject gob in Gob) BaseLocations.Add(gob.GetComponent<BaseLocation>());
	}

	protected void RandomizeBaseLocations()
	{
		if(BaseLocations.Count == 0) return;

		// Posição player 1
		BaseLocation random = BaseLocations[ UnityEngine.Random.Range(0, BaseLocations.Count) ];
		// The integer Random.Range excludes the max, so the index stays valid.
		Vector3 pb1 = random.p1Position.transform.position;
		Base1.transform.position = pb1;
		// The player starts on its base, at distance 0, so depositing is possible at once.
		Player1.transform.position = pb1;

		// Posição player 2
		random = BaseLocations[ UnityEngine.Random.Range(0, BaseLocations.Count) ];
		// Drawn independently, so both players may use the same BaseLocation.
		Vector3 pb2 = random.p2Position.transform.position;
		Base2.transform.position = pb2;
		Player2.transform.position = pb2;
	}

}
