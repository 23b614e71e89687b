/*
 * Adds password-box settings to the text-box set: a mask character defaulting to '*', a
 * show-password flag defaulting to false, and a password text string.
 */
using System.Windows;

namespace CustomControls.Controls.ElementProperty;

    public class ElementPasswordBoxProperty : ElementTextBoxProperty 
    {
        #region 构造函数

        public ElementPasswordBoxProperty()
        {

        }

        #endregion

        /// <summary> 密码框密码替代符 </summary>
        public static readonly DependencyProperty IPasswordCharProperty = DependencyProperty.Register("IPasswordChar",
            typeof(char), typeof(ElementPasswordBoxProperty), new PropertyMetadata((char)'*'));


        /// <summary> 密码框是否显示密码 </summary>
        public static readonly DependencyProperty IIsShowPasswordProperty = DependencyProperty.Register("IIsShowPassword",
            typeof(bool), typeof(ElementPasswordBoxProperty), new PropertyMetadata(false));


        /// <summary>
        /// A plain string property with a non-null default, so reading it before anything is set
        /// returns a string rather than null.
        /// </summary>
        public static readonly DependencyProperty IPasswordTextProperty = DependencyProperty.Register("IPasswordText",
            typeof(string), typeof(ElementPasswordBoxProperty), new PropertyMetadata(""));
    }
