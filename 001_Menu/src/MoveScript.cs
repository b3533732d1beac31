using System.Collections;
using UnityEngine;

public class MoveScript : MonoBehaviour
{
	/// <summary>
	/// Destination of objects
	/// </summary>
	[SerializeField]
	private Vector3 Destination = Vector3.zero;

	/// <summary>
	/// Duration of the travel
	/// </summary>
	[SerializeField]
	private float DurationTravel = 2f;

	/// <summary>
	/// Is this object need to be destroy
	/// </summary>
	[SerializeField]
	private bool IsDestroyed = true;

	[SerializeField]
	private float speedStraight = 0.5f;

	public enum TypeMovement
	{
		StraigthHor = 0,
		StraigthVert,
		ExplosionG2Major,
		ExplosionG2Minor,
		SuccessG1,
	}

	/// <summary>
	/// For both explosion types, dest is the burst point, and the fixed vector is the point where
	/// the pieces regroup into the letter.
	/// </summary>
	public void MoveTo(Vector3 dest, TypeMovement typeMov, float duration = 2f)
	{
		Destination = dest;
		DurationTravel = duration;

		if (typeMov == TypeMovement.SuccessG1)
		{
			StartCoroutine(GoTo_SuccessG1());
		}
		else if (typeMov == TypeMovement.ExplosionG2Major)
		{
			//Large objects for explosion
			StartCoroutine(GoTo_PartG2(new Vector3(4.71f, 4.28f, this.transform.position.z)));
		}
		else if (typeMov == TypeMovement.ExplosionG2Minor)
		{
			//Small objects for explosion
			StartCoroutine(GoTo_PartG2(new Vector3(5.285f, 4.28f, this.transform.position.z)));
		}
		else if (typeMov == TypeMovement.StraigthHor)
		{
			StartCoroutine(GoToDestination_StraightHor());
		}
		else if (typeMov == TypeMovement.StraigthVert)
		{
			StartCoroutine(GoToDestination_StraightVert());
		}
	}

	public void LaunchDelayMoveTo(float delay, Vector3 dest, TypeMovement typeMov, float duration = 2f)
	{
		StartCoroutine(DelayMoveTo(delay ,dest, typeMov, duration));
	}

	/// <summary>
	/// Movement toward destination used for the Success effect
	/// </summary>
	/// <returns></returns>
	private IEnumerator GoTo_SuccessG1()
	{
		float _totalDist = (Destination - this.transform.position).magnitude;
		float _timeLeft = DurationTravel;
		float _startY = this.transform.position.y;

		while (_timeLeft > 0f)
		{
			_timeLeft -= Time.deltaTime;

			// Moves in a straight line at totalDist/DurationTravel per second, then replaces y
			// with the eased curve. For example, 6 units over 2 s gives 3 units per second.
			this.transform.position = Vector3.MoveTowards(this.transform.position, Destination, (_totalDist * Time.deltaTime) / DurationTravel);
			this.transform.position = new Vector3(this.transform.position.x, EaseInOutQuad(DurationTravel - _timeLeft, _startY, Destination.y - _startY, DurationTravel), this.transform.position.z);

			yield return null;
		}

		yield return new WaitForSeconds(0.5f);
		
		if (IsDestroyed)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Straigth movement toward destination (priority on X position then Y position)
	/// </summary>
	/// <returns></returns>
	private IEnumerator GoToDestination_StraightHor()
	{
		float _speed = speedStraight;

		// Stopping the system leaves only the explicit Emit calls, so the trail follows the
		// stepped path.
		GetComponent<ParticleSystem>().Stop();

		//Moving on the X position, up to 0 or to a destination left of it
		while(transform.position.x < 0f && transform.position.x != Destination.x)
		{
			// Each frame takes three thirds of speedStraight and emits one particle per substep,
			// which keeps the trail dense.
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			yield return null;
		}
		
		//Moving on the Y position
		while(transform.position.y != Destination.y)
		{
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			yield return null;
		}
		
		while(transform.position.x != Destination.x)
		{
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			// Emission stops once the object sits on Destination.x, so no particles pile up at the
			// end.
			if(transform.position.x != Destination.x)
			{
				GetComponent<ParticleSystem>().Emit(1);
			}
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3 (Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			if (transform.position.x != Destination.x)
			{
				GetComponent<ParticleSystem>().Emit(1);
			}
			this.transform.position = Vector3.MoveTowards(transform.position, 
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			if (transform.position.x != Destination.x)
			{
				GetComponent<ParticleSystem>().Emit(1);
			}
			yield return null;
		}

		// Waits one particle lifetime plus five seconds before destroying, so the trail has faded.
		yield return new WaitForSeconds(GetComponent<ParticleSystem>().startLifetime + 5f);
		
		if (IsDestroyed)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Straigth movement toward destination (X position first, then Y position)
	/// </summary>
	/// <returns></returns>
	private IEnumerator GoToDestination_StraightVert()
	{
		float _speed = speedStraight;
		GetComponent<ParticleSystem>().Stop();

		//Moving on the X position
		while (transform.position.x != Destination.x)
		{
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(Destination.x, transform.position.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			yield return null;
		}

		//Moving on the Y position
		while(transform.position.y != Destination.y)
		{
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			this.transform.position = Vector3.MoveTowards(transform.position,
				new Vector3(transform.position.x, Destination.y, transform.position.z), _speed / 3f);
			GetComponent<ParticleSystem>().Emit(1);
			yield return null;
		}

		yield return new WaitForSeconds(GetComponent<ParticleSystem>().startLifetime + 5f);

		if (IsDestroyed)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Quadratic ease-in/ease-out, used for the vertical position of the Success effect
	/// </summary>
	/// <param name="currentTime"></param>
	/// <param name="startValue"></param>
	/// <param name="changeInValue"></param>
	/// <param name="duration"></param>
	/// <returns></returns>
	private float EaseInOutQuad(float currentTime, float startValue, float changeInValue, float duration)
	{
		// Time is measured in half durations. Below 1 it accelerates, above 1 it decelerates. With
		// duration 2 and time 0.5, the result is start plus 0.125 times change.
		currentTime = currentTime / (duration / 2f);

		if(currentTime < 1f)
		{
			return changeInValue / 2f * currentTime * currentTime + startValue;
		}

		currentTime--;
		// At currentTime equal to duration, t becomes 1 and the expression gives start plus
		// change.
		return - changeInValue / 2f * (currentTime * (currentTime - 2) - 1f) + startValue; ;
	}

	/// <summary>
	/// Storing the positions of each objects issue from particularises to reform the G2 letter
	/// </summary>
	/// <param name="_destination"></param>
	/// <returns></returns>
	private IEnumerator GoTo_PartG2(Vector3 _destination)
	{
		Vector3 _startPos = this.transform.position;
		float _totalDist = (Destination - this.transform.position).magnitude;
		float _timeLeft = 1.5f;
		float _currentSpeed = 1f;

		//All the objects need to start for 0 scale and until they reach their destination, scaling up to normal scale.
		this.transform.localScale = Vector3.zero;

		while(_timeLeft > 0f && this.transform.position != Destination)
		{
			_timeLeft -= Time.deltaTime;

			// Speed follows the fourth power of the remaining time, so pieces fly out fast and
			// slow sharply, and the random divisor varies each piece. With 0.5 s left the speed is
			// 0.0625 of its value at 1 s.
			_currentSpeed = ((_totalDist * Time.deltaTime) * (_timeLeft * _timeLeft * _timeLeft * _timeLeft)) / (Random.Range(0.15f, 1.2f));

			// This floor of 0.25 units per frame keeps the pieces moving once the fourth power has
			// decayed.
			if(_currentSpeed < 0.25f)
			{
				_currentSpeed = 0.25f;
			}
			
			this.transform.position = Vector3.MoveTowards(this.transform.position, Destination, _currentSpeed);

			if(this.transform.localScale.x < 1f)
			{
				this.transform.localScale += new Vector3(_timeLeft * _timeLeft / 20f, _timeLeft * _timeLeft / 20f, _timeLeft * _timeLeft / 20f);
			}

			yield return null;
		}
		
		// The hold lasts until _timeLeft climbs back to between 2.2 and 2.4 s. It starts near zero
		// or above, depending on whether the burst ended by time or by arrival.
		float _timeSlow = 2f * Random.Range(1.1f, 1.2f);

		//When they are on the destination, we make them stay on it for a short time
		while(_timeLeft < _timeSlow)
		{
			_timeLeft += Time.deltaTime;

			// The factor stays below 1 inside this loop, so the shake movement slows every frame.
			_currentSpeed *= (1.05f - (_timeSlow - _timeLeft) / 4f) / 1.05f;

			//We blocked them to a point 2 times further from the their destination to simulate a little shake
			transform.position = Vector3.MoveTowards(transform.position, ((Destination - _startPos) * 2f) + Destination, _currentSpeed);
			yield return null;
		}
		
		// _timeLeft keeps counting from the hold, so the regroup speed starts from its square at
		// about 2.2.
		Destination = _destination;
		DurationTravel = 1f;
		_totalDist = (Destination - transform.position).magnitude;

		//Moving to their final desination
		while(transform.position != Destination)
		{
			_timeLeft += Time.deltaTime;
			_currentSpeed = (_totalDist * Time.deltaTime) * (_timeLeft * _timeLeft) / 1.5f;

			// The move is cut off once _timeLeft passes 3, even if the piece has not arrived.
			if (_timeLeft <= 3f)
			{
				transform.position = Vector3.MoveTowards(transform.position, Destination, _currentSpeed);
				yield return null;
			}
			else
			{
				break;
			}
		}

		//Scaling down all the objects
		while(transform.localScale.x > 0.1f)
		{
			// At 10% smaller per frame, a scale of 1 takes 22 frames to reach 0.1 or below.
			transform.localScale *= 0.9f;
			yield return null;
		}
		
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Launch a movement after a short delay
	/// </summary>
	/// <param name="delay"></param>
	/// <param name="dest"></param>
	/// <param name="typeMov"></param>
	/// <param name="duration"></param>
	/// <returns></returns>
	private IEnumerator DelayMoveTo(float delay, Vector3 dest, TypeMovement typeMov, float duration = 2f)
	{
		// WaitForSeconds uses scaled time, so the delay stretches with Time.timeScale.
		yield return new WaitForSeconds(delay);
		MoveTo(dest, typeMov, duration);
	}
}
