using UnityEngine;

public class TouchInputManager : MonoBehaviour {

	bool 						isRace;
	bool 						isReverse;
	bool 						isSteerRight;
	bool 						isSteerLeft;
	bool 						isBrake;

	float 						horizontalAxisPosFinalValue;
	float 						horizontalAxisNegFinalValue;
	float 						verticalAxisPositiveFinalValue;
	float 						verticalAxisNegativeFinalValue;
	float 						BrakeFinalValue;
	float 						horizontalAxisCurrentValue;
	float 						verticalAxisCurrentValue;
	float 						BrakeCurrentValue;

	float 						sensitivityX;
	float 						sensitivityY;

	string 						axisName;
	int number;

	void Start () {
		
	}

	void Update () {
		#if UNITY_IPHONE || UNITY_ANDROID || UNITY_BLACKBERRY || UNITY_WP8 || UNITY_EDITOR
		#region Mobile
		if(Input.GetButton("Fire1"))
		{
			if(isRace){
				verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue , verticalAxisPositiveFinalValue , sensitivityY*Time.deltaTime);
			} else if(isReverse){
				verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue , verticalAxisNegativeFinalValue , sensitivityY*Time.deltaTime);
			} else if(isBrake){
				BrakeCurrentValue = Mathf.MoveTowards(BrakeCurrentValue , BrakeFinalValue , sensitivityY*Time.deltaTime);
			} else {
				verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue , 0f , sensitivityY*Time.deltaTime);
				BrakeCurrentValue = 0f;
			}

			if (isSteerRight){
				horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue , horizontalAxisPosFinalValue , sensitivityX*Time.deltaTime);
			}
			else if (isSteerLeft){
				horizontalAxisCurrentValue = Mathf.MoveTowards(horizontalAxisCurrentValue , horizontalAxisNegFinalValue , sensitivityX*Time.deltaTime);
			} else {
				horizontalAxisCurrentValue = 0f;
			}
		} else {
			horizontalAxisCurrentValue = 0f;
			verticalAxisCurrentValue = Mathf.MoveTowards(verticalAxisCurrentValue , 0f , sensitivityY*Time.deltaTime);
			BrakeCurrentValue = 0f;
		}
		#endregion
		
		#endif
	}

	public void FncRace(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName){
		isRace = _pointerOver;
		verticalAxisPositiveFinalValue = _axisValue;
		sensitivityY = _sensitivity;
		axisName = _axisName;
	}
	
	public void FncBrake(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName){
		isBrake = _pointerOver;
		BrakeFinalValue = _axisValue;
		sensitivityY = _sensitivity;
		axisName = _axisName;
	}
	
	public void FncReverse(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName){
		isReverse = _pointerOver;
		verticalAxisNegativeFinalValue = _axisValue;
		sensitivityY = _sensitivity;
		axisName = _axisName;
	}

	public void FncSteerRight(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName){
		isSteerRight = _pointerOver;
		horizontalAxisPosFinalValue = _axisValue;
		sensitivityX = _sensitivity;
		axisName = _axisName;
	}
	
	public void FncSteerLeft(bool _pointerOver, float _axisValue, float _sensitivity, string _axisName){
		isSteerLeft = _pointerOver;
		horizontalAxisNegFinalValue = _axisValue;
		sensitivityX = _sensitivity;
		axisName = _axisName;
	}

	public float GetAxis(string _axisName){
		if(_axisName == "Horizontal"){
			return horizontalAxisCurrentValue;
		} else if(_axisName == "Vertical"){
			return verticalAxisCurrentValue;
		} 

		else if(_axisName == "Jump"){
			number = number + 1;
			print (number);
			return BrakeCurrentValue;
		}

		//None
		else{
			return 0;
		}		
	}
}
