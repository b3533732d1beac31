/*
 * On Start, moves the object right until x reaches 0, then to y -1, then to x 5, stepping by speed
 * each frame, then stops its particle system and deactivates the object once emitted particles can
 * expire.
 */
using System.Collections;
using UnityEngine;

public class MoveParticleScript : MonoBehaviour
{
		/// <summary>
		/// Speed of movement
		/// </summary>
		[SerializeField]
		private float speed = 0.3f;	

		void Start()
		{
			Vector2 _target = new Vector2(5, -1);
			StartCoroutine(GoTo(_target));
		}

		/// <summary>
		/// Moving toward target
		/// </summary>
		/// <param name="target">Destination</param>
		/// <returns></returns>
		private IEnumerator GoTo(Vector2 target)
		{
			while(this.transform.position.x < 0f)
			{
				this.transform.position += new Vector3(speed, 0, 0);
				yield return null;
			}
			
			// MoveTowards lands exactly on the target once within speed, so these exact != checks
			// terminate.
			while(GetComponent<Transform>().position.y != target.y)
			{
				GetComponent<Transform>().position = Vector3.MoveTowards(
					GetComponent<Transform>().position, new Vector3(GetComponent<Transform>().position.x, target.y, GetComponent<Transform>().position.z), speed);
				yield return null;
			}
			
			while(GetComponent<Transform>().position.x != target.x)
			{
				GetComponent<Transform>().position = Vector3.MoveTowards(
					GetComponent<Transform>().position, new Vector3(target.x, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z), speed);
				yield return null;
			}

			GetComponent<ParticleSystem>().Stop();
			// Waiting one startLifetime lets emitted particles fade before deactivation.
			yield return new WaitForSeconds(GetComponent<ParticleSystem>().startLifetime);
			gameObject.SetActive(false);
		}
}
