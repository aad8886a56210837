/*
 * Reads and writes the application's saved settings by name. The new value is given as text and
 * converted to the type the setting already holds. SetProperty reports its outcome through
 * ResultCode and ErrorMessage rather than throwing when a conversion fails, and it saves the
 * settings after each successful change.
 */
using System;

namespace CopyJoe
{
    class GetSetProperties
    {
        #region Переменные

        #region ResultCode
        public enum enumResultCode
        {
            Success = 0,
            Warning = 1,
            Error = 2
        }
        private enumResultCode _ResultCode;
        public enumResultCode ResultCode
        {
            get { return _ResultCode; }
            // Any value outside Success, Warning and Error, such as a cast of 5, is stored as
            // Error.
            set
            {
                //Если в enumResultCode нет резуьтата _ResultCode то будет Error
                if (!Enum.IsDefined(typeof(enumResultCode), value))
                { _ResultCode = enumResultCode.Error; }
                else
                { _ResultCode = value; }
            }
        }
        #endregion ResultCode

        #region ErrorMessage
        private string _ErrorMessage;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }
        #endregion ErrorMessage

        #endregion Переменные


        #region Методы

        #region ErrorManipulation(<string>Text, <enumResultCode>Code)
        private void ErrorManipulation(string sMessage, enumResultCode eCode)
        {
            ErrorMessage = sMessage;
            ResultCode = eCode;
        }
        #endregion ErrorManipulation(Text, Code)

        #region SetProperty
        public void SetProperty(string nameProperty, string valueProperty)
        {
            // Clears the previous call's outcome first, so after a success ErrorMessage is null
            // and ResultCode is Success.
            ErrorManipulation(null, enumResultCode.Success);

            //Переменная для хранения типа определённей свойсвтом изменяемого элемента
            Type nameType = Properties.Settings.Default[nameProperty].GetType();

            //Если тип определнный свойствами изменяемого элемента не совпадает с переменной valueProperty, то будет заведена ошибка
            try
            {
                // The target type comes from the current value: "15" into an int setting becomes
                // 15, while "abc" throws here and the catch records Error with the message and its
                // source.
                Properties.Settings.Default[nameProperty] = Convert.ChangeType(valueProperty, nameType);
                PropertiesSave();
            }
            catch (Exception ex)
            {
                ErrorManipulation(string.Format("{0}; Источник: {1}", ex.Message, ex.Source), enumResultCode.Error);
            }
        }
        #endregion SetProperty

        #region GetProperty
        public static string GetProperty(string nameProperty)
        {
            // Returns the stored value as text through ToString, so a bool setting gives True or
            // False.
            return Properties.Settings.Default[nameProperty].ToString();
        }
        #endregion GetProperty

        #region PropertiesSave
        private void PropertiesSave()
        {
            Properties.Settings.Default.Save();
        }

        #endregion PropertiesSave


        #endregion Методы
    }
}
