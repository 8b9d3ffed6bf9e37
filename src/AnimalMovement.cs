/*
 * Holds the tuning values for one kind of animal: the bob amplitude and rate used while walking,
 * and the min and max bounds from which AnimalController draws speed, walk time and pause time.
 */
using UnityEngine;

public class AnimalMovement : MonoBehaviour {
	public float jumpHeight;
	public float jumpFrequency;
	public float minSpeed;
	public float maxSpeed;
	public float minWalkTime;
	public float maxWalkTime;
	public float minPauseTime;
	public float maxPauseTime;
	public float minHeight;
	public float maxHeight;
	
	public AnimalMovement(float jumpHeight, float jumpFrequency, float minSpeed, float maxSpeed, float minWalkTime, float maxWalkTime, float minPauseTime, float maxPauseTime, float minHeight, float maxHeight) {
		this.jumpHeight = jumpHeight;
		this.jumpFrequency = jumpFrequency;
		this.minSpeed = minSpeed;
		this.maxSpeed = maxSpeed;
		this.minWalkTime = minWalkTime;
		this.maxWalkTime = maxWalkTime;
		this.minPauseTime = minPauseTime;
		this.maxPauseTime = maxPauseTime;
		this.minHeight = minHeight;
		this.maxHeight = maxHeight;
	}
}
