/*
 * Derives and stores the asset paths for one face name. The constructor builds each path once from
 * a fixed pattern, and the read-only properties return the stored values. FindBy scans
 * App.core.jobImageMasters in order and returns the first entry whose face_name matches, or null.
 */
using UnityEngine;
using Jalriren.Core;

namespace Jalriren.VO
{
	public class JobImageMastersVO
	{
		string _face_name;
		string _chip_path;
		
		string _face_icon_image_path;
		string _face_cutin_image_path;
		string _face_paper_image_path;
		string _face_summon_image_path;
		
		string _face_scene_image_path;
		string _face_head_image_path;
		
		public JobImageMastersVO( string a_face_name ) 
		{
			_face_name = a_face_name;
			// Each path is "/assets/<folder>/c_" + face name + "_0001" + extension, so the face
			// name "x1" gives "/assets/face/icon/c_x1_0001.png". The chip path ends in .swf and
			// the scene path in .cpng. A null face name concatenates as empty, which gives
			// "c__0001".
			_chip_path = "/assets/char_chip/"+"c_"+_face_name+"_0001.swf";
			_face_icon_image_path = "/assets/face/icon/"+"c_"+_face_name+"_0001.png";
			_face_cutin_image_path = "/assets/face/cutin/"+"c_"+_face_name+"_0001.png";
			_face_paper_image_path = "/assets/face/paper/"+"c_"+_face_name+"_0001.png";
			_face_summon_image_path = "/assets/face/summon/"+"c_"+_face_name+"_0001.png";
			_face_scene_image_path = "/assets/face/scene/"+"c_"+_face_name+"_0001.cpng";
			_face_head_image_path = "/assets/face/head/"+"c_"+_face_name+"_0001.png";
		}
		
		public string face_name
		{
			get {
				return 	_face_name;
			}
		}
		
		public string chip_path
		{
			get {
				return 	_chip_path;
			}
		}
		
		public string face_icon_image_path
		{
			get {
				return 	_face_icon_image_path;
			}
		}
		
		public string face_cutin_image_path
		{
			get {
				return 	_face_cutin_image_path;
			}
		}
		
		public string face_paper_image_path
		{
			get {
				return 	_face_paper_image_path;
			}
		}
		
		public string face_summon_image_path
		{
			get {
				return 	_face_summon_image_path;
			}
		}
		
		public string face_scene_image_path
		{
			get {
				return 	_face_scene_image_path;
			}
		}

		public string face_head_image_path
		{
			get {
				return 	_face_head_image_path;
			}
		}

		public static JobImageMastersVO FindBy( string face_name )
		{
			// String == compares ordinally and is case-sensitive. A null face_name matches only an
			// entry whose name is also null.
			foreach (JobImageMastersVO a in   App.core.jobImageMasters )
			{
				if( a.face_name == face_name )
				{
					return a;	
				}
			}
			return null;
		}
	}
}
