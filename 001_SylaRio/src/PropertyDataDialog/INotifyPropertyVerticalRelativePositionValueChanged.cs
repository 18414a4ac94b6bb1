/*
 * Contract for receiving changes to a vertical relative position value or its underlying object,
 * and supplying an integer base point Y.
 */
namespace SylaRio.PropertyDataDialog {
    public interface INotifyPropertyVerticalRelativePositionValueChanged {
        void OnPropertyValueUnderlyingObjectChanged( string underlyingObjectName );
        void OnPropertyRelativeValueChanged( decimal relativeValue );

        int GetBasePointYDot( );
    }
}
