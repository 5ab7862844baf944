// Stand-in for the thelab.mvc framework for Unity, which no registry serves: an application with its
// model and view found among its children, elements that find the application in the scene, and
// notifications handed to the application's controllers.
using UnityEngine;

namespace thelab.mvc
{
    public class Element : MonoBehaviour
    {
        BaseApplication _app;

        public BaseApplication app { get { return _app != null ? _app : (_app = FindObjectOfType<BaseApplication>()); } }

        /// <summary>Hands the event and its data to every controller of the application, and logs it.</summary>
        public void Notify(string eventName, params object[] data)
        {
            Debug.Log("Notify: " + eventName + " " + string.Join(" ", data));
            foreach (var controller in app.GetComponentsInChildren<Controller>(true))
                controller.OnNotification(eventName, this, data);
        }

        public void Log(object message, int level = 0) { Debug.Log(message); }
    }

    public class Element<T> : Element where T : BaseApplication
    {
        public new T app { get { return (T)base.app; } }
    }

    public class BaseApplication : Element { }

    public class BaseApplication<M, V> : BaseApplication where M : Element where V : Element
    {
        M _model;
        V _view;
        public M model { get { return _model != null ? _model : (_model = GetComponentInChildren<M>(true)); } }
        public V view { get { return _view != null ? _view : (_view = GetComponentInChildren<V>(true)); } }
    }

    public class Model<T> : Element<T> where T : BaseApplication { }

    public class View<T> : Element<T> where T : BaseApplication { }

    public class Controller : Element
    {
        public virtual void OnNotification(string eventName, Object target, params object[] data) { }
    }

    public class Controller<T> : Controller where T : BaseApplication { }
}
