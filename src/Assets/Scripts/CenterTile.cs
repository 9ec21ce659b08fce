/*
 * Turns a grid tile from grass to water and updates its four neighbours so their sprites match.
 * Each CenterTile holds direct references to its up, down, left and right tiles, plus one flag per
 * direction that says whether that neighbour is still grass. A missing neighbour keeps its flag
 * true, so it counts as grass. changeState picks a water sprite from the tile's current grass
 * sprite, marks the tile as water and calls neighbourChanged on each existing neighbour.
 * neighbourChanged clears the matching flag and lets controlState choose a new sprite from the
 * current sprite and the four flags. Start must have run on every tile involved before any change,
 * because both methods branch on the cached sprite.
 */
using UnityEngine;

public class CenterTile : MonoBehaviour {
	
	//Sprites For Water Tiles
	public Sprite waterZero;
	/// <summary>
	/// Every sprite field is matched with Equals against the cached sprite, so each field should
	/// hold a distinct asset. If two fields share one asset, the first matching branch in
	/// controlState or changeState wins.
	/// </summary>
	public Sprite waterOne;
	public Sprite waterTwoUpRight;
	public Sprite waterTwoUpLeft;
	public Sprite waterTwoDownRight;
	public Sprite waterTwoDownLeft;
	public Sprite waterThreeUp;
	public Sprite waterThreeDown;
	public Sprite waterThreeLeft;
	public Sprite waterThreeRight;
	public Sprite waterFour;
	
	//Sprites For Grass Tiles
	public Sprite grassZero;
	public Sprite grassOne;
	public Sprite grassTwoUpRight;
	public Sprite grassTwoUpLeft;
	public Sprite grassTwoDownRight;
	public Sprite grassTwoDownLeft;
	public Sprite grassThreeUp;
	public Sprite grassThreeDown;
	public Sprite grassThreeLeft;
	public Sprite grassThreeRight;
	public Sprite grassFour;

	//Tile up to this object
	public CenterTile neighbourUp;
	//Tile down to this object
	public CenterTile neighbourDown;
	//Tile left to this object
	public CenterTile neighbourLeft;	
	//Tile right to this object
	public CenterTile neighbourRight;
	
	//True: the upside neighbour cell is already grass
	public bool neighbourUpState = true;    
	//True: the downside neighbour cell is already grass
	public bool neighbourDownState = true;
	//True: the leftside neighbour cell is already grass
	public bool neighbourLeftState = true;
	//True: the rightside neighbour cell is already grass
	public bool neighbourRightState = true;
	//True: it's a grass tile
	public bool centerTileState = true;

	/// <summary>
	/// Cached copy of the renderer's sprite. controlState and changeState branch on this value
	/// rather than reading the renderer, and changeSprite keeps the two in step.
	/// </summary>
	private Sprite centerTileSprite;
	private int i;
	
	/// <summary>
	/// Copies each existing neighbour's centerTileState into the matching flag, as it stands at
	/// that moment. A null neighbour leaves its flag untouched, so a tile at the grid's edge treats
	/// the outside as grass.
	/// </summary>
	void Start(){
		//Take the sprite of the element
		centerTileSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
		
		//Check the state of the tile
		if(neighbourUp != null) {
			neighbourUpState = neighbourUp.centerTileState;
		}
		if(neighbourRight != null) {
			neighbourRightState = neighbourRight.centerTileState;
		}
		if(neighbourLeft != null) {
			neighbourLeftState = neighbourLeft.centerTileState;
		}
		if(neighbourDown != null) {
			neighbourDownState = neighbourDown.centerTileState;
		}
	}

	void OnEnable(){
		// Unity calls OnEnable before Start, so on first activation this runs twice. On a later
		// re-enable it re-reads the sprite and any neighbour states that changed while the tile
		// was disabled.
		Start ();
	}

	//Called in the neighbour if it's changed
	public void neighbourChanged(CenterTile neighbourObject) {	
		// neighbourObject must not be null, because Equals is called on it. The checks run up,
		// down, right, left and stop at the first match. A caller that matches no neighbour
		// changes no flag, but the sprite is still re-evaluated.
		if(neighbourObject.Equals(neighbourUp)) {
			neighbourUpState = false;
		} else if(neighbourObject.Equals(neighbourDown)) {
			neighbourDownState = false;
		} else if(neighbourObject.Equals(neighbourRight)){
			neighbourRightState = false;
		} else if(neighbourObject.Equals(neighbourLeft)){
			neighbourLeftState = false;
		}
		
		controlState();
	}
	
	//Check the states of the tiles
	private void controlState() {
		// Defaults to the current sprite. A sprite that matches no branch, or a branch that
		// assigns nothing, is rewritten unchanged.
		Sprite tileToBe = centerTileSprite;
		
		// centerTileState chooses which table the cached sprite is looked up in. A grass tile
		// whose sprite is a water sprite therefore matches nothing here, and the reverse also
		// holds.
		if (centerTileState) {
			//All the sprites for the grass tile
			//Init Grass
			if (centerTileSprite.Equals (grassZero)) {
				// A fresh grass tile takes grassOne as soon as any neighbour is water, whatever
				// the direction.
				if (neighbourUpState == false 
				    || neighbourDownState == false || neighbourLeftState == false 
				    || neighbourRightState == false) {
					tileToBe = grassOne;
				} else {
					tileToBe= grassZero;
				}
			} else if (centerTileSprite.Equals(grassOne)) {
				// For grassOne, the first water direction in the order up, down, left, right picks
				// the branch, and a second water direction picks a two- or three-sided sprite.
				// Example: up and right water gives grassTwoDownLeft. Up, left and down water
				// gives grassThreeRight. Only up water keeps grassOne. If no flag is false,
				// nothing is assigned and the sprite stays.
				if (neighbourUpState == false) {
					if (neighbourRightState == false) {
						tileToBe = grassTwoDownLeft;
					} else if (neighbourLeftState == false) {
						if (neighbourDownState == false) {
							tileToBe = grassThreeRight;
						} else {
							tileToBe = grassTwoDownRight;
						}
					} else {
						tileToBe = grassOne;
					}
				} else if (neighbourDownState == false) {
					if (neighbourRightState == false) {
						tileToBe = grassTwoUpLeft;
					} else if (neighbourLeftState == false) {
						tileToBe = grassTwoUpRight;
					} else {
						tileToBe = grassOne;
					}
				} else if (neighbourLeftState == false) {
					if (neighbourUpState == false) {
						tileToBe = grassTwoDownRight;
					} else if (neighbourDownState == false) {
						tileToBe = grassTwoUpRight;
					} else {
						tileToBe = grassOne;
					}
				} else if (neighbourRightState == false) {
					if (neighbourUpState == false) {
						tileToBe = grassTwoDownLeft;
					} else if (neighbourDownState == false) {
						tileToBe = grassTwoUpLeft;
					} else {
						tileToBe = grassOne;
					}
				}
				//Init Grass Two
			} else if (centerTileSprite.Equals(grassTwoUpRight)) {
				// Each two-sided grass sprite checks only the directions that lead to a
				// three-sided sprite. For grassTwoUpRight, left water gives grassThreeUp;
				// otherwise down water gives grassThreeLeft.
				if (neighbourLeftState == false) {
					tileToBe = grassThreeUp;
				} else if (neighbourDownState == false) {
					tileToBe = grassThreeLeft;
				} else {
					tileToBe = grassTwoUpRight;
				}
			} else if (centerTileSprite.Equals(grassTwoUpLeft)) {
				if (neighbourRightState == false) {
					if (neighbourUpState == true) {
						tileToBe = grassThreeUp;
					} else {
						tileToBe = grassThreeLeft;
					}
				} else if (neighbourDownState == false) {
					tileToBe = grassThreeRight;
				} else {
					tileToBe = grassTwoUpLeft;
				}
			} else if (centerTileSprite.Equals(grassTwoDownRight)) {
				if (neighbourLeftState == false) {
					tileToBe = grassThreeDown;
				} else if (neighbourUpState == false) {
					tileToBe = grassThreeLeft;
				} else {
					tileToBe = grassTwoDownRight;
				}
			} else if (centerTileSprite.Equals(grassTwoDownLeft)) {
				if (neighbourRightState == false) {
					tileToBe = grassThreeDown;
				} else if (neighbourUpState == false) {
					tileToBe = grassThreeRight;
				} else {
					tileToBe = grassTwoDownLeft;
				}
				//Init Grass Three
			} else if (centerTileSprite.Equals(grassThreeDown)) {
				if (neighbourDownState == false) {
					tileToBe = grassFour;
				} else {
					tileToBe = grassThreeUp;
				}
			} else if (centerTileSprite.Equals(grassThreeLeft)) {
				// grassThreeLeft moves to grassFour once its left neighbour is water; otherwise it
				// keeps its sprite.
				if (neighbourLeftState == false) {
					tileToBe = grassFour;
				} else {
					tileToBe = grassThreeLeft;
				}
			} else if (centerTileSprite.Equals(grassThreeUp)) {
				if (neighbourUpState == false) {
					tileToBe = grassFour;
				} else {
					tileToBe = grassThreeDown;
				}
			} else if (centerTileSprite.Equals(grassThreeRight)) {
				if (neighbourRightState == false) {
					tileToBe = grassFour;
				} else {
					tileToBe = grassThreeRight;
				}
			}
			//All the water tiles
			//Init Water Four
		} else if (centerTileSprite.Equals(waterFour)) {
			// A waterFour tile takes the three-sided sprite named after the first water neighbour
			// found, in the order up, down, left, right. With no water neighbour it stays
			// waterFour.
			if (neighbourUpState == false) {
				tileToBe = waterThreeUp;
			} else if (neighbourDownState == false) {
				tileToBe = waterThreeDown;
			} else if (neighbourLeftState == false) {
				tileToBe = waterThreeLeft;
			} else if (neighbourRightState == false) {
				tileToBe = waterThreeRight;
			} else {
				tileToBe = waterFour;
			}
			//Init Water Three
		} else if (centerTileSprite.Equals(waterThreeUp)) {
			// From waterThreeUp, a water neighbour on the left or right narrows it to a two-sided
			// sprite. A water neighbour below, with left and right still grass, jumps straight to
			// waterZero.
			if (neighbourLeftState == false) {
				tileToBe = waterTwoUpLeft;
			} else if (neighbourRightState == false) {
				tileToBe = waterTwoUpRight;
			} else if (neighbourDownState == false) {
				tileToBe = waterZero;
			} else {
				tileToBe = waterThreeUp;
			}
		} else if (centerTileSprite.Equals(waterThreeDown)) {
			if (neighbourLeftState == false) {
				tileToBe = waterTwoDownLeft;
			} else if (neighbourRightState == false) {
				tileToBe = waterTwoDownRight;
			} else if (neighbourUpState == false) {
				tileToBe = waterZero;
			} else {
				tileToBe = waterThreeDown;
			}
		} else if (centerTileSprite.Equals(waterThreeRight)) {
			if (neighbourUpState == false) {
				tileToBe = waterTwoUpRight;
			} else if (neighbourDownState == false) {
				tileToBe = waterTwoDownRight;
			} else if (neighbourLeftState == false) {
				tileToBe = waterZero;
			} else {
				tileToBe = waterThreeRight;
			}
		} else if (centerTileSprite.Equals(waterThreeLeft)) {
			if (neighbourUpState == false) {
				tileToBe = waterTwoUpLeft;
			} else if (neighbourDownState == false) {
				tileToBe = waterTwoDownLeft;
			} else if (neighbourRightState == false) {
				tileToBe = waterZero;
			} else {
				tileToBe = waterThreeLeft;
			}
			//Init Water Two
		} else if (centerTileSprite.Equals(waterTwoUpRight)) {
			// Both checked directions lead to waterOne. The sprite stays waterTwoUpRight only
			// while down and left are both grass.
			if (neighbourDownState == false) {
				tileToBe = waterOne;
			} else if (neighbourLeftState == false) {
				tileToBe = waterOne;
			} else {
				tileToBe = waterTwoUpRight;
			}
		} else if (centerTileSprite.Equals(waterTwoUpLeft)) {
			if (neighbourDownState == false) {
				tileToBe = waterOne;
			} else if (neighbourRightState == false) {
				tileToBe = waterOne;
			} else {
				tileToBe = waterTwoUpLeft;
			}
		} else if (centerTileSprite.Equals(waterTwoDownRight)) {
			if (neighbourUpState == false) {
				tileToBe = waterOne;
			} else if (neighbourLeftState == false) {
				tileToBe = waterOne;
			} else {
				tileToBe = waterTwoDownRight;
			}
		} else if (centerTileSprite.Equals(waterTwoDownLeft)) {
			if (neighbourUpState == false) {
				tileToBe = waterOne;
			} else if (neighbourRightState == false) {
				tileToBe = waterOne;
			} else {
				tileToBe = waterTwoDownLeft;
			}
			//Init Water One or Zero
		} else if (centerTileSprite.Equals(waterOne) || centerTileSprite.Equals(waterZero)) {
			// waterOne and waterZero share one rule: waterZero only when all four flags are false,
			// otherwise waterOne. An edge tile with a null neighbour keeps that flag true, so it
			// never reaches waterZero through this branch.
			if (neighbourUpState == false && neighbourDownState == false
			    && neighbourLeftState == false && neighbourRightState == false) {
				tileToBe = waterZero;
			}else {
				tileToBe = waterOne;
			}
			
		}
		
		//Change the sprite of the element
		changeSprite(tileToBe);
	}
	
	//Change the sprite of the element
	private void changeSprite(Sprite tileToBe) {
		// Writes the renderer and the cache together, so the next lookup starts from the sprite
		// that is shown. This needs a SpriteRenderer on the same GameObject.
		gameObject.GetComponent<SpriteRenderer>().sprite = tileToBe;
		centerTileSprite = tileToBe;
	}
	
	//Control the state of the neighbours if this is changed
	public void changeState() {
		// Maps the current grass sprite to a water sprite. For example, grassZero becomes
		// waterFour and grassFour becomes waterZero. Each two-sided grass sprite becomes the water
		// sprite of the opposite corner, as grassTwoUpLeft becomes waterTwoDownRight. A sprite
		// that matches no branch, such as one on a tile already turned to water, is kept, but the
		// state is still set and the neighbours are still notified.
		Sprite tileToBe = centerTileSprite;
		
		if (centerTileSprite.Equals(grassFour)) {
			tileToBe = waterZero;
		} else if (centerTileSprite.Equals(grassZero)) {
			tileToBe = waterFour;
			//The grass one from grass state into water state
		} else if (centerTileSprite.Equals(grassOne)) {
			// For grassOne, the first water neighbour in the order up, right, left, down names the
			// three-sided water sprite. If no neighbour is water, the sprite stays grassOne.
			if (neighbourUpState == false) {
				tileToBe = waterThreeUp;
			} else if (neighbourRightState == false) {
				tileToBe = waterThreeRight;
			} else if (neighbourLeftState == false) {
				tileToBe = waterThreeLeft;
			} else if (neighbourDownState == false) {
				tileToBe = waterThreeDown;
			}
		} else if (centerTileSprite.Equals(grassThreeUp)) {
			tileToBe = waterOne;
		} else if (centerTileSprite.Equals(grassThreeDown)) {
			tileToBe = waterOne;
		} else if (centerTileSprite.Equals(grassThreeLeft)) {
			tileToBe = waterOne;
		} else if (centerTileSprite.Equals(grassThreeRight)) {
			tileToBe = waterOne;
		} else if (centerTileSprite.Equals(grassTwoUpLeft)) {
			tileToBe = waterTwoDownRight;
		} else if (centerTileSprite.Equals(grassTwoUpRight)) {
			tileToBe = waterTwoDownLeft;
		} else if (centerTileSprite.Equals(grassTwoDownRight)) {
			tileToBe = waterTwoUpLeft;
		} else if (centerTileSprite.Equals(grassTwoDownLeft)) {
			tileToBe = waterTwoUpRight;
		}

		//Change sprite
		changeSprite(tileToBe);

		//Change state
		centerTileState = false;
		
		//Throw an event to the neighbours in case they are changed
		if(neighbourUp != null) {
			// Neighbours are told only after this tile's sprite and state are set. Each neighbour
			// updates only its own sprite in neighbourChanged and does not call changeState, so
			// one call changes at most this tile and its four neighbours.
			neighbourUp.neighbourChanged(this);
		}
		if(neighbourDown != null) {
			neighbourDown.neighbourChanged(this);
		}
		if(neighbourLeft != null) {
			neighbourLeft.neighbourChanged(this);
		}
		if(neighbourRight != null) {
			neighbourRight.neighbourChanged(this);
		}
	}
}
