/*
 * While shake is above zero, jitters the transform within shakeAmount of the position saved on
 * enable, counting shake down by deltaTime times decreaseFactor (1 with factor 1 lasts a second),
 * then restores it.
 */
using UnityEngine;
 
public class CameraShake : MonoBehaviour {
 public Transform camTransform;

 public float shake = 0f;
 public float shakeAmount = 0.7f;
 public float decreaseFactor = 1.0f;
 
 Vector3 originalPos;
 
 void Awake(){
  if (camTransform == null)
  {
   camTransform = GetComponent(typeof(Transform)) as Transform;
  }
 }
 
 void OnEnable()
 {
  originalPos = camTransform.localPosition;
 }
 
 void Update()
 {
  if (shake > 0)
   {
    camTransform.localPosition = originalPos + (Random.insideUnitSphere * shakeAmount);
 
    shake -= Time.deltaTime * decreaseFactor;
   }
  else
  {
   shake = 0f;
   camTransform.localPosition = originalPos;
  }
 }
 
}
