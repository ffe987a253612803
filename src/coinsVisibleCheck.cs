/*
 * Controls a group of coins under this object. While enabled, each Update calls CoinUpdate on
 * every child that has a Collider; disabling the group deactivates those children and their
 * colliders, and enabling it reactivates them. The child list is built lazily, so setCoinUpdate
 * works even when called before Start.
 */
using UnityEngine;

public class coinsVisibleCheck : MonoBehaviour {

	private GameObject coinSet;

	/// <summary>
	/// GetComponentsInChildren includes this object's own Transform; the Collider checks skip it
	/// and any other node without a collider.
	/// </summary>
	private Transform[] coinSetChild;
	private float PlayerXpos;
	int tempNum;
	bool temp;
	bool isCoinUpdate;
	// Use this for initialization
	void Start ()
	{
		
		coinSet = this.gameObject;
		
		setCoinDetails ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isCoinUpdate)
		{
			
			for (int i =0; i < coinSetChild.Length; i++)
			{ 
				// Every child that has a collider must also carry cointRotation, or the call that
				// follows fails.
				if(coinSetChild[i].gameObject.GetComponent<Collider>() == null) continue;
				
				coinSetChild[i].GetComponent<cointRotation>().CoinUpdate();
				
			}
		}
	}
	
	void setCoinDetails() {
		coinSet = this.gameObject;
		coinSetChild = coinSet.GetComponentsInChildren<Transform>();
	}
	//Restore all the coins....
	void restoreCoins()
	{
		if(coinSet == null)
		{
			setCoinDetails();
		}
		for (int i =0; i < coinSetChild.Length; i++)
		{ 
			if(coinSetChild[i].gameObject.GetComponent<Collider>() == null) continue;
			
			coinSetChild[i].gameObject.SetActive(true); 
			coinSetChild[i].gameObject.GetComponent<Collider>().enabled = true;
		}
	}
	//Deactive all the coins in deleted set to make the game work  faster....
	public void setCoinUpdate(bool isEnable)
	{
		// A repeated call with the current value returns early, so coins are toggled only on a
		// real change.
		if(isEnable == isCoinUpdate) return;
		if(coinSet == null)
		{
			setCoinDetails();
		}
		isCoinUpdate = isEnable;
		
		if(!isCoinUpdate)
		{
			for (int i =0; i < coinSetChild.Length; i++)
			{ 
				if(coinSetChild[i].gameObject.GetComponent<Collider>() == null) continue;
				
				coinSetChild[i].gameObject.GetComponent<Collider>().enabled = false;
				coinSetChild[i].gameObject.SetActive(false); 
			}
		}
		else{
			
			restoreCoins();
		}
	}
}
