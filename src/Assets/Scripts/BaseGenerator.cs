using UnityEngine;

/// <summary>
/// Builds a grid of pooled CenterTile objects linked to their four neighbours, then switches off
/// random rectangular groups of tiles.
/// </summary>
public class BaseGenerator : MonoBehaviour {

	public GameObject centerTile;
	public Transform upRight;
	public Transform upLeft;
	public Transform downRight;
	public Transform downLeft;

	// Use this for initialization
	// ABBIAMO UN ALGORITMO CHE SCORRE IL PIAZZAMENTO DEI GAMEOBJECTS
	// PERCIO', SE SI RIDIMENSIONANO I TILE O SE NE CAMBIANO LE PROPORZIONI
	// BISOGNA TENERE CONTO DI TUTTI I PARAMETRI QUA SOTTO PER EVITARE MALFUNZIONAMENTI
	void Awake () {
		// 520 equals 26 columns of 20 rows, the same counts hard-coded in PercentageRandomize and
		// in the 20-slot column arrays below.
		this.centerTile.CreatePool(520);

		// generateBase returns the last tile spawned, which is the bottom-right corner, so the
		// randomizers walk up and left from there.
		MoreGroupsRandomize(generateBase(upLeft,downRight));
	}

	/// <summary>
	/// startingPosition must be the top-left corner and endingPosition the bottom-right, because x
	/// only grows and y only shrinks. At most 20 rows fit in a column.
	/// </summary>
	CenterTile generateBase(Transform startingPosition, Transform endingPosition)	// USO DEI TRANSFORM PER
	{
        GameObject tempFirstCenterTile;
		GameObject firstCenterTile = null;
		GameObject[] firstColumn = new GameObject[20];
		GameObject[] workingColumn = new GameObject[20];
		int lowerIndex;


		// Example: corners at x = 0 and x = 25.75 give 26 columns (0, 1.03, …, 25.75).
		for (float xs = startingPosition.position.x; xs <= endingPosition.position.x; xs += 1.03f) {
			lowerIndex = 0;											// serve per mantenere il valore della y originale
			// Saves the previous column before workingColumn is overwritten, so left/right links
			// can be made after the new column is built. On the first column every slot is null,
			// so no left links are made.
			for (int i = 0; i < firstColumn.Length; i++){
				if(workingColumn != null){
					firstColumn[i] = workingColumn[i];
				}
			}
			for (float ys = startingPosition.position.y; ys >= endingPosition.position.y; ys -= 1.02f) {
				// Keeps the previous spawn to link vertical neighbours. The x check stops the
				// bottom of one column being linked to the top of the next.
				tempFirstCenterTile = firstCenterTile;
				firstCenterTile = this.centerTile.Spawn(new Vector3(xs,ys));	// firstCenterTile e' cio che mettero' nella qui-corretta posizione
				if(tempFirstCenterTile != null){
					CenterTile oldCenterTile = tempFirstCenterTile.GetComponent<CenterTile>();
					CenterTile actualCenterTile = firstCenterTile.GetComponent<CenterTile>();
					if(oldCenterTile.transform.position.x == actualCenterTile.transform.position.x){
						oldCenterTile.neighbourDown = actualCenterTile;
						actualCenterTile.neighbourUp = oldCenterTile;
					}
				}
				workingColumn[lowerIndex] = firstCenterTile;
				lowerIndex++;
			}
			// Tiles are paired by row index. The y check skips pairs that ended up in different
			// rows.
			for(int i = 0; i < workingColumn.Length; i++){
				if(firstColumn[i] != null){
					CenterTile leftCenterTile = firstColumn[i].GetComponent<CenterTile>();
					CenterTile rightCenterTile = workingColumn[i].GetComponent<CenterTile>();
					if(leftCenterTile.transform.position.y == rightCenterTile.transform.position.y){
						leftCenterTile.neighbourRight = rightCenterTile;
						rightCenterTile.neighbourLeft = leftCenterTile;
					}
				}
			}
		}
		// Throws if the corners spawned no tile at all.
		return firstCenterTile.GetComponent<CenterTile>();
	}

	/// <summary>
	/// Walks 26 columns leftward and 20 rows upward from firstTile. At the grid edge an iterator
	/// stays on the same tile instead of stopping.
	/// </summary>
	public void PercentageRandomize(CenterTile firstTile, int percentValue)
	{
		CenterTile centerTileIteratorX = firstTile;
		// randomize the first tile
		if(Random.Range (0, 2) == 1){
			firstTile.changeState();
		}		
		// randomize all the other tiles depending on their state
		for(int j = 0; j < 26; j++)
		{		
			CenterTile startingFromUp = centerTileIteratorX;
			for(int i = 0; i < 20; i++)
			{				
				CenterTile centerTileIteratorY = startingFromUp;
				if(centerTileIteratorY.neighbourUp != null){
					startingFromUp = centerTileIteratorY.neighbourUp;
				}
				if (!centerTileIteratorY.centerTileState) {
					if (Random.Range (0, 100) > percentValue)//riduce il numero di caselle a 0
					{
						startingFromUp.changeState();
					}
				}
				else if (Random.Range (0, 100) > 100-percentValue)//aumenta il numero di caselle a 1
				{
					startingFromUp.changeState();
				}
			}
			if(centerTileIteratorX.neighbourLeft != null)
			{
				centerTileIteratorX = centerTileIteratorX.neighbourLeft;
			}
		}
	}

	public void MoreGroupsRandomize(CenterTile firstTile)
	{
		//scelta numero di gruppi da generare
		int totalTiles = Random.Range(0, 260);
		int sqrtTemp = 0;
		// Leaves sqrtTemp at ceil(sqrt(totalTiles)) - 1. Examples: 50 gives 7, 49 gives 6.
		for (int l = 0; l < Mathf.Sqrt(totalTiles); l++) {
			sqrtTemp = l;
		}
		//numero totale di gruppi da creare
		int totalGroups = Random.Range(1, sqrtTemp);
		//numero di gruppi per colonna
		int groupsPerRow = Random.Range(1, totalGroups);
		//creazione gruppi nella matrice
		int tileCount = 0;
		for (int i = 0; i < groupsPerRow; i++) {
						tileCount = Random.Range (1, totalTiles / totalGroups - groupsPerRow - tileCount + i);
						int rowGroup = Random.Range (1, tileCount/2);
						int columnGroup = tileCount - rowGroup;
						// Every group starts again from firstTile, so groups overlap from the same
						// corner.
						CenterTile iteratorX = firstTile;
						CenterTile iteratorY = firstTile;
						for (int j = 0; j < rowGroup; j++) {
								iteratorX = iteratorY;
								for (int l = 0; l < columnGroup; l++) {
										// Only tiles whose state is true are changed; other tiles
										// are left as they are.
										if (iteratorX.centerTileState) {
												iteratorX.changeState();
										} 
										if (iteratorX.neighbourUp != null) {
												iteratorX = iteratorX.neighbourUp;
										}
								}
								if (iteratorY.neighbourLeft != null) {
										iteratorY = iteratorY.neighbourLeft;
								}
						}
				}
	}

	/// <summary>
	/// Switches off totalGroups rectangles, shifting the start point randomly between groups.
	/// </summary>
	public void RandomizeLevel(CenterTile firstTile)
	{
		//scelta numero di gruppi da generare
		int totalTiles = Random.Range(0, 260);
		int sqrtTemp = 0;
		for (int l = 0; l < Mathf.Sqrt(totalTiles); l++) {
			sqrtTemp = l;
		}
		//numero totale di gruppi da creare
		int totalGroups = Random.Range(1, sqrtTemp);
		//numero di caselle per gruppo
		int tilesPerGroup = totalTiles / totalGroups;
		//numero di righe;
		int numberOfRows = Random.Range(1, tilesPerGroup/2);
		//numero di colonne
		int numberOfColumns = tilesPerGroup/numberOfRows;
		//quante volte aumentare il numero di gruppi per riga
		int controlTemp = Random.Range(1, 26/numberOfRows);
		//quante volte aumentare il numero di gruppi per colonna
		int controlTempRow = Random.Range(1, 20/numberOfColumns);

		CenterTile iteratorX = firstTile;
		CenterTile iteratorY = firstTile;
		for (int i = 0; i < totalGroups; i++) {
			for (int j = 0; j < numberOfRows; j++) {
				iteratorX = iteratorY;
				for (int k = 0; k < numberOfColumns; k++) {
					if (iteratorX.centerTileState) {
						iteratorX.changeState();
					}
					if (iteratorX.neighbourUp != null) {
						iteratorX = iteratorX.neighbourUp;
					}
				}
				if (iteratorY.neighbourLeft != null) {
					iteratorY = iteratorY.neighbourLeft;
				}
			}
			// At a top or bottom edge the step goes the other way, so every step still moves
			// unless the column has one tile.
			for (int l = 0; l < controlTemp; l++) {
				if (Random.Range (0, 2) == 0) {
					if (iteratorY.neighbourUp != null) {
						iteratorY = iteratorY.neighbourUp;
					} else if (iteratorY.neighbourDown != null) {
						iteratorY = iteratorY.neighbourDown;
					}
				} else {
					if (iteratorY.neighbourDown != null) {
						iteratorY = iteratorY.neighbourDown;
					}
					else if (iteratorY.neighbourUp != null) {
						iteratorY = iteratorY.neighbourUp;
					}
				}
			}
			for (int l = 0; l < controlTempRow; l++) {
				if (Random.Range (0, 2) == 0) {
					if (iteratorY.neighbourLeft != null) {
						iteratorY = iteratorY.neighbourLeft;
					} else if (iteratorY.neighbourRight != null) {
						iteratorY = iteratorY.neighbourRight;
					}
				} else {
					if (iteratorY.neighbourLeft != null) {
						iteratorY = iteratorY.neighbourLeft;
					}
					else if (iteratorY.neighbourRight != null) {
						iteratorY = iteratorY.neighbourRight;
					}
				}
			}
		}
	}
}
