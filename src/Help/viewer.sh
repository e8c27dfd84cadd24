#!/bin/sh
# Help viewer for Mono: Help.ShowHelp starts $MONO_HELP_VIEWER with "FILE.chm::/PAGE"; xchm takes "file:FILE.chm#xchm:/PAGE".
a="$1"; f="${a%%::*}"; p="${a##*::/}"
[ "$p" = "$a" ] && exec xchm "$f"
exec xchm "file:$f#xchm:/$p"
