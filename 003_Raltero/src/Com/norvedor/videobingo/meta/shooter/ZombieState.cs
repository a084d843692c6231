/*
 * Plain holder for one zombie's type, health and direction, all set through the constructor.
 */
using FrameLib;

namespace com.norvedor.videobingo.meta.shooter 
{
   	public class ZombieState
	{
		public ZombieType type;
		public int health;
		public int direction;	

		public ZombieState(ZombieType type, int health, int direction){
			this.type = type;
			this.health = health;
			this.direction = direction;
		}	
	}

}
