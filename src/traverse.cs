/*
 * Moves a piece of traffic off its lane by chance. Start picks a random trigger depth. The first
 * frame the object's z falls below it, one roll against chances decides whether it starts moving.
 * @checked records the state: 0 before the roll, 1 after a failed roll and 2 while moving.
 */
using System;
using UnityEngine;

[Serializable]
public class traverse : MonoBehaviour {


   public int direction = 0; // 0 = gauche, 1 = droite, 2 = face        
   public int chances = 0; // 0 = no chance, 50 = 50/50, 100 = always
   public int @checked = 0;
   public float speed;
   public int activate;
   public roadrunner JS_RoadRunner;
  
   
  public void Start () {
          
          // Random.value is 0 to 1 inclusive, so activate lands between 25 and 325.
          activate = (int)Mathf.Floor(UnityEngine.Random.value*300) + 25;
      
			GameObject mainCamera = GameObject.Find("Main Camera");
			JS_RoadRunner = (roadrunner)mainCamera.GetComponent("roadrunner");
		
     
    
  }
  
  public void Update () {
  if (transform.position.z < activate && @checked == 0) {
               @checked = 1;
               // randomChance is 0 to 100; with chances at 50, rolls of 0 to 49 succeed.
               var randomChance = Mathf.Floor((UnityEngine.Random.value*100)); 
               
               if (randomChance < chances)
                   @checked = 2;

 
    }
     
  
  // Speed is applied per frame, not scaled by deltaTime.
  if (@checked == 2) { //moving sideways..
               
               if (direction == 0) {
                      var position = transform.position;
                      position.x = transform.position.x - speed;
                      transform.position = position;
               } 
               else if (direction == 1) {
                      var position = transform.position;
                      position.x = transform.position.x + speed;
                      transform.position = position;
                 
               }
               else if (direction == 2) {//going forward
								 // Going forward pulls z back by the speed and an extra 0.2 each
								 // frame.
								 transform.position = new Vector3(transform.position.x, transform.position.y,
                                         transform.position.z - speed - 0.2f);
                         
              }
       }
  }
}
