using System;
using UnityEngine;
[Serializable]
public class PlayerBehaviour : MonoBehaviour
	{
		// Objets instanciables du jeu
		//Reconnaissable grâce au cube dans unity
		public GameObject boxPrefab;
		public GameObject bulletPrefab;
	
		public PlayerBehaviour ()
		{
		}
	
		// Update is called once per frame
		public virtual void Update ()
		{
			Ray ray;	//Idée de départ : on récupère le ray avec l'angle de vision
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();				//Stocke les informations de l'objet de la collision
			
			if (Input.GetMouseButtonDown (0)) {	//Lorsque le bouton de la souris est pressée
				
				//Création du projectile via le preset + direction en fonction du regard du joueur
				GameObject go;
				// The projectile spawns two units ahead of and one unit above the player, so its
				// aim is recomputed from that spawn point, not from the camera.
				go = (GameObject)Instantiate (
					bulletPrefab, 
					transform.position + transform.forward * 2 + transform.up, 
					transform.rotation);
				
				Vector3 moveDir = new Vector3 ();
				if (Physics.Raycast (ray, out hit)) {		//S'il y a une intersection avec le ray
					// Aiming from the spawn point at the hit point makes the shot land where the
					// cursor points, even though the projectile does not start at the camera.
					moveDir = hit.point - go.transform.position;	//On détermine la différence entre le point d'intersection et l'objet
					moveDir.Normalize ();					//Coordonnées normalisées
				} else {									//S'il n'y a pas d'instersection
					// With no hit, the ray direction is already unit length, so the force
					// magnitude stays 1000 in both branches.
					moveDir = ray.direction;				//Direction prise du ray qu'on a au départ
				}
				//Update le rigidbody (le chemin de déplacement du projectile)
				go.rigidbody.AddForce (moveDir * 1000);
			}
			if (Input.GetMouseButtonDown (1)) {// bouton droit (rappel, c'est comme avec la souris : 0 bouton principal, 1 second)
				//Si on click sur un truc (si y a une intersection)
				if (Physics.Raycast (ray, out hit))
					Instantiate (boxPrefab, hit.point + Vector3.up / 2, transform.rotation);//On créer une caisse
			}
			if (Input.GetKeyDown ("b")) {		//Vérifie si on a pressé sur une lettre pour exécuter le code correspondant
				if (Physics.Raycast (ray, out hit)) {	//intersection avec le ray
					if (hit.rigidbody)	{				
						// Applying the force at the hit point, not the centre, lets an off-centre
						// click spin the object as well as push it.
						hit.rigidbody.AddForceAtPosition (ray.direction * 1000, hit.point);//on click et lâche la structure avec la force
					}				
				}//Fin if premier
			}//Fin if deuxième
			
			if (Input.GetKeyDown ("n")) {		//Idem pour 'n'=> attraction vers le joueur (force <=)
				if (Physics.Raycast (ray, out hit)) {	
					if (hit.rigidbody) {				
						// The pull uses 400 against 1000 for the push, so "n" moves objects toward
						// the player more gently than "b" pushes them away.
						hit.rigidbody.AddForceAtPosition (- ray.direction * 400, hit.point);			
					}				
				}
			}
						if (Input.GetKeyDown ("m")) {		//Idem pour 'm'=> arrêt de la structure
				if (Physics.Raycast (ray, out hit)) {				//S'il y a une intersection
					if (hit.rigidbody) {				
						hit.rigidbody.velocity = Vector3.zero;			
						hit.rigidbody.angularVelocity = Vector3.zero;				
					}				
				}
			}
		}//Fin de la fonction Update()
		public virtual void Main ()
		{
		}
	}//Fin de la classe PlayerBehaviour
