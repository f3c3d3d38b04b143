/*
 * Switches the scene between four seasonal looks by destroying spawned decoration clones found by
 * name, instantiating prefabs loaded from Resources, and retexturing fixed scene objects. Each
 * setter first removes an existing season clone, so a repeated call replaces one copy instead of
 * adding another. All four setters reapply the terrain detail density from
 * Preferences.grassQuality. They expect RockMesh, RockMeshSmall, MapleTree_D and an active terrain
 * to exist.
 */
using UnityEngine;

public class Season {
	/// <summary>
	/// Caches the maple's leaf texture from its second material when the class is initialized, so
	/// MapleTree_D must already be in the scene. setWinter replaces that texture, and the other
	/// seasons restore it from this copy.
	/// </summary>
	static Texture leafs = GameObject.Find ("MapleTree_D").GetComponent<Renderer> ().materials [1].mainTexture;
	public static void setSummer() {
		// Instantiated prefabs are named with a "(Clone)" suffix, which is why clones are looked
		// up under those names. Object.Destroy takes effect at the end of the frame, and
		// GameObject.Find returns one match, so each line removes at most one object.
		Object.Destroy (GameObject.Find ("Winter(Clone)"));
		Object.Destroy (GameObject.Find ("Autumn(Clone)"));
		Object.Destroy (GameObject.Find ("Spring(Clone)"));
		Object.Destroy (GameObject.Find ("Summer(Clone)"));
		Object.Instantiate(Resources.Load("Summer"));
		Object.Destroy (GameObject.Find ("Clovers(Clone)"));
		Object.Instantiate(Resources.Load("Clovers"));
		
		Object.Destroy (GameObject.Find ("SnowCap(Clone)"));
		Object.Destroy (GameObject.Find ("Snow_capSmall(Clone)"));
		Object.Destroy (GameObject.Find ("Dandelions(Clone)"));
		Object.Destroy (GameObject.Find ("SnowMan(Clone)"));
		
		// Density runs from 0.5 at grassQuality 0 to 1 at grassQuality 1; for example, 0.5 gives
		// 0.75.
		Terrain.activeTerrain.detailObjectDensity = 0.5f + Preferences.grassQuality*0.5f;
		
		GameObject rock = GameObject.Find ("RockMesh");
		rock.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject rockSmall = GameObject.Find ("RockMeshSmall");
		rockSmall.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject maple = GameObject.Find ("MapleTree_D");
		maple.GetComponent<Renderer> ().materials [1].mainTexture = leafs;
		// A white tint overrides the tint that setAutumn or setSpring leave on the material.
		maple.GetComponent<Renderer> ().materials [1].color = new Color (1, 1, 1, 1f);
	}
	
	
	public static void setAutumn() {
		Object.Destroy (GameObject.Find ("Winter(Clone)"));
		Object.Destroy (GameObject.Find ("Summer(Clone)"));
		Object.Destroy (GameObject.Find ("Spring(Clone)"));
		Object.Destroy (GameObject.Find ("Autumn(Clone)"));
		
		
		Object.Instantiate(Resources.Load("Autumn"));
		// Autumn removes the clovers but spawns no ground cover of its own.
		Object.Destroy (GameObject.Find ("Clovers(Clone)"));
		
		Object.Destroy (GameObject.Find ("SnowCap(Clone)"));
		Object.Destroy (GameObject.Find ("Snow_capSmall(Clone)"));
		Object.Destroy (GameObject.Find ("Dandelions(Clone)"));
		Object.Destroy (GameObject.Find ("SnowMan(Clone)"));
		
		Terrain.activeTerrain.detailObjectDensity = 0.5f + Preferences.grassQuality*0.5f;
		
		GameObject rock = GameObject.Find ("RockMesh");
		rock.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject rockSmall = GameObject.Find ("RockMeshSmall");
		rockSmall.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject maple = GameObject.Find ("MapleTree_D");
		maple.GetComponent<Renderer> ().materials [1].mainTexture = leafs;
		maple.GetComponent<Renderer> ().materials [1].color = new Color (1, 0.43137255f, 0, 1f);
	}
	
	public static void setWinter() {
		Object.Destroy (GameObject.Find ("Spring(Clone)"));
		Object.Destroy (GameObject.Find ("Autumn(Clone)"));
		Object.Destroy (GameObject.Find ("Summer(Clone)"));
		Object.Destroy (GameObject.Find ("Winter(Clone)"));
		
		
		// The winter prefab is the only one spawned at an explicit position, half a unit up, with
		// rotation left at identity.
		Object.Instantiate(Resources.Load("Winter"), new Vector3 (0, 0.5f, 0), Quaternion.identity);
		Object.Destroy (GameObject.Find ("Clovers(Clone)"));
		Object.Destroy (GameObject.Find ("Dandelions(Clone)"));
		Object.Destroy (GameObject.Find ("SnowCap(Clone)"));
		Object.Destroy (GameObject.Find ("Snow_capSmall(Clone)"));
		Object.Destroy (GameObject.Find ("SnowMan(Clone)"));
		Object.Instantiate(Resources.Load("SnowCap"));
		Object.Instantiate(Resources.Load("Snow_capSmall"));
		Object.Instantiate(Resources.Load("SnowMan"));
		
		Terrain.activeTerrain.detailObjectDensity = 0.5f + Preferences.grassQuality*0.5f;
		
		GameObject rock = GameObject.Find ("RockMesh");
		rock.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Winter_stone");
		GameObject rockSmall = GameObject.Find ("RockMeshSmall");
		rockSmall.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Winter_stone");
		GameObject maple = GameObject.Find ("MapleTree_D");
		// Only winter swaps the leaf texture, and it leaves the tint untouched, so the colour set
		// by the last other season stays on the material.
		maple.GetComponent<Renderer> ().materials [1].mainTexture = (Texture)Resources.Load ("null");
	}
	
	public static void setSpring() {
		Object.Destroy (GameObject.Find ("Winter(Clone)"));
		Object.Destroy (GameObject.Find ("Autumn(Clone)"));
		Object.Destroy (GameObject.Find ("Summer(Clone)"));
		Object.Destroy (GameObject.Find ("Spring(Clone)"));
		Object.Instantiate(Resources.Load("Spring"));
		Object.Destroy (GameObject.Find ("Dandelions(Clone)"));
		Object.Instantiate(Resources.Load("Dandelions"));
		
		Object.Destroy (GameObject.Find ("SnowCap(Clone)"));
		Object.Destroy (GameObject.Find ("Snow_capSmall(Clone)"));
		Object.Destroy (GameObject.Find ("Clovers(Clone)"));
		Object.Destroy (GameObject.Find ("SnowMan(Clone)"));
		
		Terrain.activeTerrain.detailObjectDensity = 0.5f + Preferences.grassQuality*0.5f;
		
		GameObject rock = GameObject.Find ("RockMesh");
		rock.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject rockSmall = GameObject.Find ("RockMeshSmall");
		rockSmall.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load ("!Stone");
		GameObject maple = GameObject.Find ("MapleTree_D");
		maple.GetComponent<Renderer> ().materials [1].mainTexture = leafs;
		maple.GetComponent<Renderer> ().materials [1].color = new Color (0.47843137f, 0.78039217f, 0.36078432f, 1f);
	}
	
}
