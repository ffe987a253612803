/*
 * Steps through a fixed list of words one letter per A key press. It shows a prefab for the
 * current letter and moves on to the next word when one is finished.
 */
using UnityEngine;

public class testwordbse : MonoBehaviour {
	public int totlaitems;
	public int num;
	public char letter;
	public string stringToEdit;
	public char A;
    public string str;
	string[] strArray={"BHASSU","RAT","BOTTOM","LEFTER","WRIGHTEWR","COMPOSE" };
	public GameObject[] alphabets;
	GameObject letterToShow;
	public int count;
	public string word=string.Empty;

	public int j=-1;
	void Awake()
	{
		j=0;
		word =strArray[count];
		totlaitems=word.Length;

		// Letters index alphabets by character code minus 65, so 'A' is 0 and 'R' is 17. Words
		// must be upper case A to Z for the index to stay in range.
		letterToShow = Instantiate (alphabets [(word[j]) - 65], Vector3.one, Quaternion.identity) as GameObject;
	}
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.A))
            CheckNumbers();
	}
void CheckNumbers()
{
    if (totlaitems > 0)
    {
        j++;
        totlaitems--;
        print("totalitems" + totlaitems);
        str += word[j - 1].ToString();
        print("J is " + j);

        print(" Number is " + (word[j - 1] - 65) + " word is " + (word[j - 1]));
        Destroy(letterToShow);


        if (totlaitems != 0)
        {
            letterToShow = Instantiate(alphabets[(word[j] - 65) - 0], Vector3.one, Quaternion.identity) as GameObject;
        }
        if (totlaitems <= 0)
        {
            str = string.Empty;
            print("mission over");
            print("start new  mission");

            // Wraps to the first word after the last, so the list repeats.
            count = (count + 1) % strArray.Length;
            word = strArray[count];
            totlaitems = word.Length;
            j = 0;
            letterToShow = Instantiate(alphabets[(word[j] - 65) - 0], Vector3.one, Quaternion.identity) as GameObject;
        }

    }
}
}
