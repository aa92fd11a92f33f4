namespace Jalriren.VO
{
	public class JobMessageMaster
    {
		/// <summary>
		/// Values for message_type. The gaps between 2, 10 and 21 are part of the numbering, so
		/// existing values must not be renumbered.
		/// </summary>
		public const int MESSAGE_TYPE_BATTLE_TO_ALLY					= 1;
		public const int MESSAGE_TYPE_BATTLE_TO_ENEMY					= 2;
		public const int MESSAGE_TYPE_BATTLE_RESULT					= 10;
		public const int MESSAGE_TYPE_TRAVEL_LEAVE						= 21;
		public const int MESSAGE_TYPE_TRAVEL_BACK						= 22;
		
		/**
		 * JobCodeNumber
		 */
    	public int job_code;
		/**
		 * 1 BATTLE TO ALLY
		 * 2 BATTLE TO ENEMY
		 * 10 BATTLE RESULT
		 * 21 TRAVEL　LEAVE
		 * 22 TRAVEL　BACK
		 */
    	public int message_type;
		/**
		 * Avatar:body
		 */
    	public string body;
	}
}
