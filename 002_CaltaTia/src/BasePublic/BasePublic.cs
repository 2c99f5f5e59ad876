/*
 * Declares two enums; in ResizeType, WIDTH, LEFT, TOP and LOCATION reuse the values of ResizeXY,
 * MoveX, MoveY and MoveXY, so each pair compares equal.
 */
using System.Windows.Forms;

namespace CaltaTia.BasePublic
{
    public enum DataObjectTypes
    {
        Hibernate = 0,
        WebService = 1
    }

    public enum ResizeType
    {
        ResizeX = 0,
        ResizeY = 1,
        ResizeXY = 2,
        MoveX = 3,
        MoveY = 4,
        MoveXY = 5,
        // 晨间日记使用的名称
        WIDTH = ResizeXY,
        LEFT = MoveX,
        TOP = MoveY,
        LOCATION = MoveXY,
        NONE = 6
    }
}
