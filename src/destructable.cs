/*
 * Reacts to a mouse click on this object by reading a stored choice from PlayerPrefs under the key
 * in dist. Choice 1 removes nearby objects named like terr, spawns diwar here and wakes the
 * player. Choice 2 spawns a ladder beside this object, placed by its rotation. Both reset the
 * stored choice to 0, so each selection acts on one click only.
 */
using UnityEngine;
 
public class destructable : MonoBehaviour {
public GameObject ladder,diwar,terr;
Quaternion wallRotation;
Collider[] colliders;
Vector3 ladderPosition;
public string dist="loda_lassun";
Material m;
  void OnMouseDown(){
                 	// Any other value, including the 0 written after a use, makes the click do
                 	// nothing.
                 	int choice= PlayerPrefs.GetInt(dist);
					if(choice==1){
					colliders = Physics.OverlapSphere(transform.position, 1f);
					foreach (var hit in colliders)
      					{
      						
     					  // Matching is by name, not reference, so every collider within 1 unit
     					  // whose object shares terr's name is destroyed.
     					  if(hit.gameObject.name.Equals(terr.name)){
     					  	
    						  GameObject ground=hit.gameObject;
    						  m= ground.GetComponent<Renderer>().material;
    						  Destroy(ground);
    						}
      					}
						// The wall spawns even when no matching terrain was found.
						Instantiate(diwar,transform.position,transform.rotation);
						PlayerPrefs.SetInt(dist,0);
						FindObjectOfType<Player3DExample>().wakeUp();
					}
					if(choice==2){
						ladderPosition.y=transform.position.y+2.13f;
						// Only the y field of wallRotation is used, as a rounded angle: 359.7
						// rounds to 360 and the modulo gives 0, so it takes the first case.
						wallRotation.y=Mathf.Round(transform.eulerAngles.y)%360;
					  // Only a y rotation near 0, 90, 180 or 270 places a ladder, yet the choice is
					  // still cleared below.
					  if(wallRotation.y==0){
						 ladderPosition.x=transform.position.x;
						 ladderPosition.z=transform.position.z-0.4f;
						 Instantiate(ladder,ladderPosition,Quaternion.Euler(0,90f,90));
						}
					  if(wallRotation.y==90){
						 ladderPosition.x=transform.position.x-0.4f;
						 ladderPosition.z=transform.position.z;
						 Instantiate(ladder,ladderPosition,Quaternion.Euler(0,180f,90));
						}
					  if(wallRotation.y==270){
						   ladderPosition.x=transform.position.x+0.4f;
						 ladderPosition.z=transform.position.z;
						 Instantiate(ladder,ladderPosition,Quaternion.Euler(0,180f,90));

						}
					  if(wallRotation.y==180){
						 ladderPosition.x=transform.position.x;
						 ladderPosition.z=transform.position.z+0.4f;
						 Instantiate(ladder,ladderPosition,Quaternion.Euler(0,90f,90));

						}
						PlayerPrefs.SetInt(dist,0);
					}
  }
}
