using System.Windows.Forms;

namespace CaltaTia.JpgMap
{
    public struct MapPosition
    {
        private double _nx;
        private double _ny;
        /// <summary>
        /// A position stored as two doubles. It is a struct, so assigning it copies it, and setting
        /// PositionX on a copy leaves the original unchanged.
        /// </summary>
        public MapPosition(double x,double y)
        {
            _nx = x;
            _ny = y;
        }

        public double PositionX
        {
            get { return _nx; }
            set { _nx = value; }
        }
        public double PositionY
        {
            get { return _ny; }
            set { _ny = value; }
        }
    }
    /// <summary>
    /// A map point: an ID, X and Y coordinates, a message and a marker button.
    /// </summary>
    public class MapPoint
    {
        /// <summary>
        /// 地图点构造函数
        /// </summary>
        /// <param name="strID">地图点唯一ID</param>
        /// <param name="X">地图X轴</param>
        /// <param name="Y">地图Y轴</param>
        /// <param name="strMessage">点信息</param>
        public MapPoint(string strID, double X, double Y, string strMessage)
        {
            // The marker is a hidden 10 by 10 red popup button whose Tag holds the ID, so a
            // handler can tell which point was clicked. Setting ID later does not update the Tag.
            _strID = strID;
            _btnShowIcon = new Button();
            _btnShowIcon.Tag = strID;
            _btnShowIcon.Width = 10;
            _btnShowIcon.Height = 10;
            _btnShowIcon.BackColor = System.Drawing.Color.Red;
            _btnShowIcon.FlatStyle = FlatStyle.Popup;
            _btnShowIcon.Visible = false;
            _btnShowIcon.BringToFront();

            _strMessage = strMessage;
           
            _nX = X;
            _nY = Y;
        }
        string _strID; public string ID { get { return _strID; } set { _strID = value; } }

        Button _btnShowIcon; public Button ShowIcon { get { return _btnShowIcon; } set { _btnShowIcon = value; } }


        double _nX; public double X { get { return _nX; } set { _nX = value; } }
        double _nY; public double Y { get { return _nY; } set { _nY = value; } }



        string _strMessage; public string Message { get { return _strMessage; } set { _strMessage = value; } }
    }
}
