/*
 * One story scene: its text and the asset bundle path of its face.
 */
namespace Jalriren.VO
{
	public class SceneVO
	{
		public string text;
		public string face_scene_asset_bundle_path;
	}
}
