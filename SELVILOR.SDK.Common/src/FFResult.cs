using System;
using System.Xml.Serialization;

namespace SELVILOR.SDK.Common
{
    //! Template class for returning a result where the object succeed or failed without raising an exception,
    //! allowing also to return a comment on warning. There are different constructor to simply use it.
    //! 
    //! This class help return simple value without impacting performance.
    //! @param[out] <T> the result type that could be ex. an XML document as an example or simply a Boolean.
    public class FFResult<T> 
    {
        //! the resulting object
        private T _result;
        //! the generated exception in case of failure
        private Exception _exception = null;
        //! the user comment in case of failuer like "The user has no rights to access this object"
        private string _userString = "";
        //! the URL in case of failure where the user can find help on the error of find the item requested
        private string _url = "";
        //! a warning that the generated the function without raising a failure
        private string _warning = "";

        //! Create a default result empty - without result and without exception
        public FFResult()
        {
        }

        //! Create a results with a result
        //! @param[in] T a result of template type
        public FFResult(T result)
        {
            _result = result;
        }

        //! Create a results with an exception - a failure
        //! @param[in] exception a generate exception
        public FFResult(Exception exception)
        {
            _exception = exception;
        }

        //! Create a results with a result and an exception
        //! @param[in] T a result of template type
        //! @param[in] exception a generated exception
        public FFResult(T result, Exception exception)
        {
            _result = result;
            _exception = exception;
        }

        public FFResult(T result, Exception exception, string warning)
        {
            _result = result;
            _exception = exception;
            _warning = warning;
        }

        public FFResult(Exception exception, string warning)
        {
            _exception = exception;
            _warning = warning;
        }
        
        public string Warning
        {
            get { return _warning; }
            set { _warning = value; }
        }
        
        public string UserString
        {
            get { return _userString; }
            set { _userString = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public T Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        public void ConvertFrom<U>(FFResult<U> result)
        {
            _exception = result._exception;
            _url = result._url;
            _userString = result._userString;
            _warning = result._warning;

            _result = default(T);
        }
        
        [XmlIgnore]
        public bool Success
        {
            get
            {
                return _exception == null;
            }
        }

        [XmlIgnore]
        public bool HasWarning
        {
            get
            {
                return _warning != "";
            }
        }

        [XmlIgnore]
        public bool Failure
        {
            get
            {
                return _exception != null;
            }
        }

    }
}
