/*
 * Holds the bindable state of one feature entry: a list of feature strings, two identifiers, flags
 * for selection, activity, toolkit, error and free status, and a state image. Every property
 * except PrimaryID and ProductID is set through SetProperty from ModelBase, so views bound to them
 * can follow changes; the two identifiers are plain auto-properties.
 */
using Module.Base.Model;
using System.Collections.Generic;
using System.Windows.Media;
namespace Module.Base.Activity.Model
{
	public class BaseFeature : ModelBase
	{
		/// <summary>
		/// Starts as an empty list, so FeatureList is not null unless a caller assigns null.
		/// </summary>
		List<string> _FeatureList = new List<string>();
		public List<string> FeatureList
		{
			get { return _FeatureList; }
			set { SetProperty(ref _FeatureList, value); }
		}
		public int PrimaryID { get; set; }
		public string ProductID { get; set; }
		private bool _isSelected;
		public bool isSelected
		{
			get { return _isSelected; }
			set { SetProperty(ref _isSelected, value); }
		}
		private bool _isActivity;
		public bool isActivity
		{
			get { return _isActivity; }
			set { SetProperty(ref _isActivity, value); }
		}
		private bool _isToolKit;
		public bool isToolKit
		{
			get { return _isToolKit; }
			set { SetProperty(ref _isToolKit, value); }
		}
		private bool _isError;
		public bool isError
		{
			get { return _isError; }
			set { SetProperty(ref _isError, value); }
		}
		private bool _isFree;
		public bool isFree
		{
			get { return _isFree; }
			set { SetProperty(ref _isFree, value); }
		}
		private ImageSource _ImgState;
		public ImageSource ImgState
		{
			get { return _ImgState; }
			set { SetProperty(ref _ImgState, value); }
		}
	}
}
