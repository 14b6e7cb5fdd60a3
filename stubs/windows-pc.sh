#!/usr/bin/env bash
# Windows-PC stand-in (not part of the suite): runs a command as if on the Windows PC the suite was
# written for, so that its hard-coded paths, host names and process names are real here.
# As root, in its own mount, network (loopback only) and process namespaces, inside a throwaway
# overlay of this machine's root, chrooted into with working folder "/": "C:", "c:" and " C:" link
# to "/", the flat names the suite opens as written link into the tree, MONO_IOMAP=all (and
# stubs/winpath-unlink.c for File.Delete, which ignores it), an /etc/hosts that maps the code's
# host names to 127.0.0.1, and a desktop (Xvfb, DISPLAY=:99, with the openbox window manager).
# Nothing written inside stays on the machine; every process started inside ends with the command.
#
# Usage: stubs/windows-pc.sh [--install] [--web DIR] [--offline] [--mail DIR] [--printer] COMMAND [ARGS...]
#   --install   places the suite's Debug builds where the Windows PC has them: C:\EvveliaCatalogo
#               (the catalogue as EvveliaRepuestosv2.exe, zenviBex.exe, chequearyabrirlupa.exe) and
#               C:\EvveliaRepuestos (the catalogue as "Catalogo EvveliaRepuestos.exe", CloseUp.exe, Help.exe)
#   --web DIR   HTTP server on 127.0.0.1:80 serving DIR (updates.example, files.example and
#               www.google.com); without it, it serves an empty folder
#   --offline   www.google.com does not resolve (no connection)
#   --mail DIR  SMTP server with STARTTLS on 127.0.0.1:587 (smtp.gmail.com), saving each message
#               it receives, as it came, into DIR
#   --printer   CUPS with a cups-pdf printer "PDF" as the default: prints land in /root/PDF
# Inside, WINPC_WEB and WINPC_MAIL name those folders.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
repo=$(dirname "$here")
script="$here/$(basename "$0")"

# Names the suite opens as written (File.Exists, Process.Start without the shell, SQLite, and a
# file created at a path with doubled backslashes): to Mono they are flat names in "/", so each
# links to the file its Windows path means.
flat_names=(
  'c:\EvveliaRepuestos\Catalogo EvveliaRepuestos.exe'
  'c:\EvveliaRepuestos\saasroncal.sqlite'
  'C:\EvveliaEnvios\EvveliaRepuestos.sqlite'
  'c:\EvveliaPedidosv2\EvveliaRepuestos.sqlite'
  'c:\EvveliaCatalogo\EvveliaRepuestosv2.exe'
  'C:\\EvveliaCatalogo\\saasroncal2.sqlite'
)

if [ -z "${WINPC_PHASE:-}" ]; then
  [ "$(id -u)" = 0 ] || { echo "windows-pc.sh: run as root" >&2; exit 2; }
  export WINPC_INSTALL=0 WINPC_OFFLINE=0 WINPC_PRINTER=0 WINPC_WEB="" WINPC_MAIL=""
  while [ $# -gt 0 ]; do
    case "$1" in
      --install) WINPC_INSTALL=1; shift ;;
      --offline) WINPC_OFFLINE=1; shift ;;
      --printer) WINPC_PRINTER=1; shift ;;
      --web) WINPC_WEB=$(realpath -m "$2"); shift 2 ;;
      --mail) WINPC_MAIL=$(realpath -m "$2"); shift 2 ;;
      *) break ;;
    esac
  done
  [ $# -gt 0 ] || { echo "windows-pc.sh: no command given" >&2; exit 2; }
  exec env WINPC_PHASE=mount unshare -mnp --fork "$script" "$@"
fi

if [ "$WINPC_PHASE" = mount ]; then
  ip link set lo up
  mount --make-rprivate /
  # The overlay's upper layer, on a tmpfs over /tmp in this mount namespace only: the overlay
  # still shows the machine's /tmp, and nothing is left on the machine.
  tmp=/tmp
  mount -t tmpfs tmpfs "$tmp"
  mkdir "$tmp/upper" "$tmp/work" "$tmp/root"
  root="$tmp/root"
  mount -t overlay overlay -o "lowerdir=/,upperdir=$tmp/upper,workdir=$tmp/work" "$root"
  mount -t proc proc "$root/proc"
  mount --rbind /sys "$root/sys"
  mount --rbind /dev "$root/dev"
  for drive in 'C:' 'c:' ' C:'; do ln -sfn / "$root/$drive"; done
  for name in "${flat_names[@]}"; do
    target=${name#?:}
    ln -sfn "${target//\\//}" "$root/$name"
  done
  hosts="updates.example files.example smtp.gmail.com"
  [ "$WINPC_OFFLINE" = 1 ] || hosts="$hosts www.google.com"
  { grep -v '^127\.0\.0\.1[[:space:]]*localhost' /etc/hosts || true
    echo "127.0.0.1 localhost $hosts"; } > "$root/etc/hosts.new"
  mv "$root/etc/hosts.new" "$root/etc/hosts"
  exec chroot "$root" /usr/bin/env WINPC_PHASE=run "$script" "$@"
fi

# Inside the stand-in.
cd /
gcc -shared -fPIC -o /tmp/winpath-unlink.so "$here/winpath-unlink.c" -ldl
export MONO_IOMAP=all DISPLAY=:99 LD_PRELOAD=/tmp/winpath-unlink.so
wait_port() { for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.1; done; echo "windows-pc.sh: nothing on port $1" >&2; }

if [ "$WINPC_INSTALL" = 1 ]; then
  bin=src/bin/Debug/net48
  mkdir -p /EvveliaCatalogo /EvveliaRepuestos
  for to in /EvveliaCatalogo/EvveliaRepuestosv2 "/EvveliaRepuestos/Catalogo EvveliaRepuestos"; do
    cp -r "$repo/001_kiosco/$bin/." "$(dirname "$to")/"
    mv "$(dirname "$to")/kiosco.exe" "$to.exe"
    mv "$(dirname "$to")/kiosco.exe.config" "$to.exe.config"
  done
  cp -r "$repo/002_zenviBex/$bin/." "$repo/003_chequearyabrirlupa/$bin/." /EvveliaCatalogo/
  cp -r "$repo/004_CloseUp/$bin/." "$repo/005_help/$bin/." /EvveliaRepuestos/
fi
mkdir -p /tmp/.X11-unix
Xvfb :99 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
for _ in $(seq 100); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done
openbox >/dev/null 2>&1 &
[ -n "$WINPC_WEB" ] || WINPC_WEB=$(mktemp -d /tmp/web.XXXXXX)
mkdir -p "$WINPC_WEB"
(cd "$WINPC_WEB" && exec /usr/bin/python3 -m http.server 80 --bind 127.0.0.1 >/dev/null 2>&1) &
if [ -n "$WINPC_MAIL" ]; then
  mkdir -p "$WINPC_MAIL" /tmp/smtp
  openssl req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=smtp.gmail.com \
    -keyout /tmp/smtp/key.pem -out /tmp/smtp/cert.pem >/dev/null 2>&1
  cert-sync --user /tmp/smtp/cert.pem >/dev/null
  /usr/bin/python3 "$here/smtp-server.py" "$WINPC_MAIL" /tmp/smtp/cert.pem /tmp/smtp/key.pem >/dev/null 2>&1 &
  wait_port 587
fi
if [ "$WINPC_PRINTER" = 1 ]; then
  mkdir -p /run/cups
  /usr/sbin/cupsd
  for _ in $(seq 100); do lpstat -r >/dev/null 2>&1 && break; sleep 0.1; done
  lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
  lpadmin -d PDF
fi
wait_port 80
"$@"
