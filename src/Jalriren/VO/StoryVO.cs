/*
 * A story's codes, background bundle path, skip flag and ordered list of scenes.
 */
using System.Collections.Generic;

namespace Jalriren.VO
{
	public class StoryVO
	{
		public int code;
		public int story_type;
		public int bg_code;
		public string story_bg_asset_bundle_path;
		public bool skip_dialog_flg;
		public List<SceneVO> sceneVOs;
	}
}
