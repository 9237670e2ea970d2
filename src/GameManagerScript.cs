using System;
using UnityEngine;
[Serializable]
public class GameManagerScript : MonoBehaviour
	{
		public GameObject boxPrefab; //Prefab de la boîte à instancier
		public GameManagerScript ()
		{
		}//Fin du constructeur		
		
		//Start is called just before any of the Update methods is called the first time.	
		public virtual void Start ()
		{
			//Les boites de 0 à 9 en x, sur les lignes 1, 3 et 5 en y et à 0 en z
			for (int i = 0; i < 3; i ++) {
				for (int j = 0; j < 10; j ++) {
					// Each box sits at x = j (0 to 9), one unit apart, and rows sit at y = i*2+1,
					// giving rows at 1, 3 and 5 with a one-unit gap between rows.
					Instantiate (boxPrefab, new Vector3 (j * 1f, i * 2 + 1, 0), Quaternion.identity);//1 prefab toutes les unités (écart entre les boîtes)
				}		
			}
		}//Fin de la fonction Start()
		
		//Update is called once per frame
		public virtual void Update ()
		{
			// Gravity is set every frame, so it is reversed only while "v" is held and falls back
			// to (0, -9.81, 0) as soon as it is released.
			if (Input.GetKey ("v")) {
				Physics.gravity = new Vector3 (0f, 9.81f, 0f);//Gravité inversée
			} else {	
				Physics.gravity = new Vector3 (0f, -9.81f, 0f);//Restauration de la gravité normale (setup par défaut dans Unity)
			}
		}//Fin de la fonction Update()
		public virtual void Main ()
		{
		}
	}//Fin de la classe GameManagerScript
