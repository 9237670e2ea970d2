using System;
using UnityEngine;
[Serializable]
public class boxBehaviour : MonoBehaviour
	{
			public boxBehaviour ()
		{
		}
			// Update is called once per frame
			public virtual void Update ()
		{
			
			// Keeping every box awake means gravity changes from "v" or "g" act on boxes that have
			// already come to rest.
			if (rigidbody.IsSleeping()) {//Si l'objet est endormi
				rigidbody.WakeUp();//On le réveil
			}
			// Boxes below y = -20 are removed so fallen boxes do not pile up.
			if (transform.position.y < -20) {//Destruction selon la valeur de l'axe y
				Destroy (gameObject);
			}
			// Each box flips its own useGravity on key release, so boxes spawned later start from
			// the prefab setting and can end up out of step.
			if (Input.GetKeyUp ("g")) {					//Si le joueur appuie sur "g"
				rigidbody.useGravity = !rigidbody.useGravity;	//Inverse rigidbody.useGravity
			}
			//Touche reconnaissable dans le jeu
			if (Input.GetKeyUp ("h")) {					//Si le joueur appuie sur "h"
				rigidbody.velocity = Vector3.zero;				//Stop la Velocity de la box
				rigidbody.angularVelocity = Vector3.zero;		//Et de l'angle
			}
		}//Fin de la fonction Update()
			public virtual void Main ()
		{
		}
	}//Fin de la classe
