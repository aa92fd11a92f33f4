/*
 * Drives a 2D movie-clip sprite that mirrors a 3D character. UpdatePosture projects the 3D
 * position with Calculate2D and picks a front or back clip from the Y rotation. It combines that
 * clip with the current command and a mirror flag. OnClick forwards a tap to the 3D character as a
 * Surprise AI state.
 */
using UnityEngine;
using Jalriren.SwfMovieClip;
using Jalriren.SceneController;
using Jalriren.Util;
using Jalriren.VO;

namespace Jalriren.SceneController
{
	// MiyabiSoraAdventure Demo的 与CC3d对应的CC2d
	public class NVCharChip2d : NVObject2d {
		private NVCharChip3d _cc3d;
		
		private ShikihimeMovieClip _movieClip; 
		
		private string _animCmd;			// stay, walk, ...
		private string _animCmdRaw;			// stay_f, stay_b, ...
		
		void Awake() {
			_movieClip = GetComponentInChildren<ShikihimeMovieClip>();
		}
		
		public void Initialize(NVCharChip3d charChip3d, UnitVO unitVO, MovieClipAsset chipAsset, Camera uiCamera, float baseHeight) {
			// 调用基类实现
			base.Initialize(uiCamera, baseHeight);
			
			_cc3d = charChip3d;
			
			// 名称设置为角色名称
			_movieClip.gameObject.name = unitVO.name;
			
			// 初始化时，会确保名称和资源绑定是1对1，这样能保证之后修改rig时不会出现问题
			_movieClip.Initialize(chipAsset);

			_animCmd = "stay";
			_animCmdRaw = string.Empty;
		}
		
		// 根据空间中当前位置、rotation，修改2d对象的位置和姿势
		public void UpdatePosture(Transform src) {
			// 根据3D的坐标转化，直接做同等处理
			transform.localPosition = Calculate2D(src.position);
			
			// 计算是正面还是背面，通过转成rotation的y轴的方式
			var rot = src.localRotation.eulerAngles.y;
			// Y angles fall in [0,360): below 45 or from 315 give "_b" mirrored, 45–135 "_f"
			// mirrored, 135–225 "_f" plain, 225–315 "_b" plain; for example, 90 with command
			// "walk" plays "walk_f" mirrored.
			if (rot < 45) {
				GotoAndPlay(_animCmd + "_b", true);
			}
			else if (rot < 135) {
				GotoAndPlay(_animCmd + "_f", true);
			}else if (rot < 225) {
				GotoAndPlay(_animCmd + "_f", false);
			}
			else if (rot < 315) {
				GotoAndPlay(_animCmd + "_b", false);
			}
			else {
				GotoAndPlay(_animCmd + "_b", true);
			}
		}
		
		// 播放cmd代表的动画
		private void GotoAndPlay(string cmdRaw, bool reverse) {
			// The clip restarts only when the clip name changes, so calling this every frame with
			// the same name keeps the animation running; the mirror flag is still applied on every
			// call.
			if (_animCmdRaw != cmdRaw) {
				_movieClip.GotoAndPlay(cmdRaw);
				_animCmdRaw = cmdRaw;
			}
			
			// 反转用于支持通过左右翻转达到不同方向的效果
			_movieClip.reverse = reverse;
		}
		
		public void SetAnimCommand(string cmd) {
			_animCmd = cmd;
		}

		// 鼠标左键单击时的事件
		public void OnClick() {
			_cc3d.SetAIState(NVCharChip3d.AIState.Surprise);
		}
	}
}
