using System;
using UnityEngine;
[Serializable]
public class bulletBehaviour : MonoBehaviour
{
	//Stockage des propriétés du projectile
	public float creationTime;
	public float lifeTime; //Durée de vie
	
	public GameObject explosionPrefab;	// Objet(s) instanciable(s) du jeu
	
	public bulletBehaviour ()
		{
		}
	
	public virtual void Awake ()
		{
			creationTime = Time.time;		//Permet de stocker le temps lors de la création de l'objet
			lifeTime = 5;					//Et d'initialiser la durée de vie de l'objet à 5
		}//fin de la fonction AWake()
		
		// Update is called once per frame
		public virtual void Update ()
		{
			// With lifeTime 5, a bullet created at t = 2.0 explodes on the first frame after t =
			// 7.0 unless a box collision has destroyed it first.
			if (Time.time>creationTime+lifeTime) {	//Lorsque le temps actuel dépasse le temps de vie de l'objet  
				//créer une explosion à l'endroit exact de l'objet
				Instantiate (explosionPrefab, transform.position, transform.rotation);
				//on supprime l'objet car son temps de vie est dépassé
				Destroy (gameObject);
			}
		}//fin de la fonction Update()
		
		public virtual void OnCollisionEnter (Collision  hit) {	//RAPPEL : on appelle la fonction OnCollisionEnter 
			// Hits on anything not tagged "box" leave the bullet alive, so it can bounce until its
			// lifetime runs out.
			if (hit.transform.tag == "box") {						//Si l'objet entré en collision a l'étiquette "box"(est bien une box))
				Instantiate (explosionPrefab, transform.position, transform.rotation);	//Instantier une explosion à l'endroit de l'impact
				Destroy (hit.gameObject);			//On supprime la boite
				Destroy (gameObject);				//Et on supprime l'objet (car une fois que l'objet a une collision il n'est plus nécessaire)
			}
		}//Fin de la fonction OnCollisionEnter
		public virtual void Main ()
		{}
		
}//Fin de la classe
