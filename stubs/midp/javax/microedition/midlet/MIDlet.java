// Stand-in for the MIDP class library, which cannot be had on this machine: the part of
// javax.microedition.midlet that a MIDlet compiles against. It is a compile-time library only.
package javax.microedition.midlet;

public abstract class MIDlet {
    protected MIDlet() {
    }

    protected abstract void startApp() throws MIDletStateChangeException;

    protected abstract void pauseApp();

    protected abstract void destroyApp(boolean unconditional) throws MIDletStateChangeException;
}
