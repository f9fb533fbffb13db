    /*
     * Tints an arrow by its distance to the current entry in Target, from green when near to red
     * when far. Change_Dest moves on to the next target.
     */
    using UnityEngine;
 
    public class ColorChanger : MonoBehaviour 
{
		int destination_no;
        public GameObject arrow;
        public Transform[] Target;
        public float distance;
        public Color colour;
        public float red;
        public float green;
 
        void Start ()
        {
			
				destination_no = 0;
                arrow.renderer.material.color = new Color(0,255, 0);
				
        }
 
        void Update ()
        {
                distance = Vector3.Distance(arrow.transform.position, Target[destination_no].position);
                // 0.003921569 is 1/255, so a distance of 51 gives red 0.8 and green 0.2. The Color
                // constructor below receives these swapped into its red and green channels, which
                // makes the arrow greener as it gets closer.
                red = 0.003921569f*(255 - (distance));
                green = 0.003921569f*(distance);
                arrow.renderer.material.color= new Color(green, red, 0,0.5f);
        }
		
		public void Change_Dest ()
		{
				// There is no upper bound. Update indexes Target with this value every frame, so
				// it must stay below Target.Length.
				destination_no = destination_no +1;
		}
		
		
		
 
 }
