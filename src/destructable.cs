using UnityEngine;
 
public class destructable : MonoBehaviour {
public GameObject ladder,diwar,terr;
Quaternion ghumaav;
Collider[] colliders;
Vector3 chutiyaap;
public string dist="loda_lassun";
Material m;
  void OnMouseDown(){
                 	// Stored choice: 1 swaps ground within one unit for a wall, 2 attaches a
                 	// ladder. A missing key reads 0, so the click does nothing.
                 	int gand= PlayerPrefs.GetInt(dist);
					if(gand==1){
					colliders = Physics.OverlapSphere(transform.position, 1f);
					foreach (var hit in colliders)
      					{
      						
     					  if(hit.gameObject.name.Equals(terr.name)){
     					  	
    						  GameObject chod=hit.gameObject;
    						  m= chod.GetComponent<Renderer>().material;
    						  Destroy(chod);
    						}
      					}
						Instantiate(diwar,transform.position,transform.rotation);
						PlayerPrefs.SetInt(dist,0);
						FindObjectOfType<Player3DExample>().muth();
					}
					if(gand==2){
						chutiyaap.y=transform.position.y+2.13f;
						ghumaav.y=Mathf.Round(transform.eulerAngles.y)%360;
					  // Only a y rotation near 0, 90, 180 or 270 places a ladder, yet the choice is
					  // still cleared below.
					  if(ghumaav.y==0){
						 chutiyaap.x=transform.position.x;
						 chutiyaap.z=transform.position.z-0.4f;
						 Instantiate(ladder,chutiyaap,Quaternion.Euler(0,90f,90));
						}
					  if(ghumaav.y==90){
						 chutiyaap.x=transform.position.x-0.4f;
						 chutiyaap.z=transform.position.z;
						 Instantiate(ladder,chutiyaap,Quaternion.Euler(0,180f,90));
						}
					  if(ghumaav.y==270){
						   chutiyaap.x=transform.position.x+0.4f;
						 chutiyaap.z=transform.position.z;
						 Instantiate(ladder,chutiyaap,Quaternion.Euler(0,180f,90));

						}
					  if(ghumaav.y==180){
						 chutiyaap.x=transform.position.x;
						 chutiyaap.z=transform.position.z+0.4f;
						 Instantiate(ladder,chutiyaap,Quaternion.Euler(0,90f,90));

						}
						PlayerPrefs.SetInt(dist,0);
					}
  }
}
