#!/bin/sh
# Stand-in for the Windows registry's content types (HKEY_CLASSES_ROOT\.ext "Content Type"), which
# Tools.GetMimeType reads: writes the types of this machine's /etc/mime.types into Mono's registry,
# which starts empty. Run as root (Mono's ClassesRoot is /etc/mono/registry/ClassesRoot), or give
# another registry folder as the first argument.
set -e
registry=${1:-/etc/mono/registry/ClassesRoot}
grep -v '^#' /etc/mime.types | while read -r type extensions; do
  for ext in $extensions; do
    mkdir -p "$registry/.$ext"
    printf '<values>\n<value name="Content Type"\ntype="string">%s</value>\n</values>\n' "$type" > "$registry/.$ext/values.xml"
  done
done
