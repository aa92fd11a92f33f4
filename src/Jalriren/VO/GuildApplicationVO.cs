namespace Jalriren.VO
{
	/**
	 * ギルド申請VO
	 */
	public class GuildApplicationVO
	{	
		/** ID */
		public int id;
		/** プレイヤーID */
		public int player_id;
		/** プレイヤー名 */
		public string player_name;
		/** プレイヤーチップ */
		public string player_chip_path;
		/** プレイヤー現在職業名 */
		public string player_current_job_name;
		/** プレイヤー現在レベル */
		public int player_current_level;
		/** コメント */
		public string comment;
		/** 申請日時 */
		public string applyed_at;

		/// <summary>
		/// applyed_at is kept as the text received; nothing here parses it as a date.
		/// </summary>
		public GuildApplicationVO() {
		}
	}
}
